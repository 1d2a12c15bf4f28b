using Xunit;
using Xunit.Abstractions;
public class Scratch : GameTest
{
    readonly ITestOutputHelper o;
    public Scratch(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Explore()
    {
        var cmds = System.IO.File.ReadAllLines("/tmp/playt/cmds.txt");
        foreach (var c in cmds)
        {
            if (c.StartsWith("#start")) { Start(); continue; }
            if (c.StartsWith("#dump "))
            {
                o.WriteLine("DUMP " + c + " => " + Dump(c.Substring(6)));
                continue;
            }
            int n; lock (Lines) n = Lines.Count;
            Play(c);
            lock (Lines) { o.WriteLine("> " + c); foreach (var l in Lines.GetRange(n, Lines.Count - n)) if (!l.StartsWith("DDApp") && !l.StartsWith("MyAd") && !l.Contains("mLastShow") && !l.Contains("realtimeSince")) o.WriteLine(l); }
        }
    }
    string Dump(string what)
    {
        var go = UnityEngine.GameObject.Find(what);
        if (go == null) return "null";
        return go.activeInHierarchy + " " + go.transform.position + " " + go.transform.rotation.eulerAngles;
    }
}
