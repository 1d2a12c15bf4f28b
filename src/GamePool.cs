using UnityEngine;
using RENLAVO;

/// <summary>
/// Effects and sounds of the game, each a prefab under Prefabs/ named after its method. The owner
/// is the behaviour that asks for it.
/// </summary>
public static class GamePool
{
    /// <summary>
    /// A sound object is removed this many seconds after it started.
    /// </summary>
    const float MUSIC_LIFE = 3f;

    static GameObject New(string aName)
    {
        return Object.Instantiate(DDResourcesDD.Load<GameObject>("Prefabs/" + aName));
    }

    /// <summary>
    /// The sound plays only while the pools' audio is on.
    /// </summary>
    static AudioSource Play(string aName)
    {
        AudioSource aSource = New(aName).GetComponent<AudioSource>();
        if (DDPool.IsAudioEnabled())
        {
            aSource.Play();
        }
        return aSource;
    }

    static void Music(string aName)
    {
        Object.Destroy(Play(aName).gameObject, MUSIC_LIFE);
    }

    public static GameObject BoomText(MonoBehaviour aOwner) { return New("BoomText"); }
    public static GameObject Dragon1(MonoBehaviour aOwner) { return New("Dragon1"); }
    public static GameObject Dragon2(MonoBehaviour aOwner) { return New("Dragon2"); }
    public static GameObject Dragon3(MonoBehaviour aOwner) { return New("Dragon3"); }
    public static GameObject LeiLiZi(MonoBehaviour aOwner) { return New("LeiLiZi"); }
    public static GameObject RoleLiZi1(MonoBehaviour aOwner) { return New("RoleLiZi1"); }
    public static GameObject tan1(MonoBehaviour aOwner) { return New("tan1"); }
    public static GameObject tan2(MonoBehaviour aOwner) { return New("tan2"); }
    public static GameObject tan3(MonoBehaviour aOwner) { return New("tan3"); }
    public static GameObject tan4(MonoBehaviour aOwner) { return New("tan4"); }
    public static GameObject tan5(MonoBehaviour aOwner) { return New("tan5"); }
    public static GameObject xiaoqiusuipian(MonoBehaviour aOwner) { return New("xiaoqiusuipian"); }
    public static GameObject xiaoqiusuipianGlass(MonoBehaviour aOwner) { return New("xiaoqiusuipianGlass"); }

    /// <summary>
    /// The bomb's ticking; the caller keeps it on the bomb, so it lives as long as the bomb.
    /// </summary>
    public static AudioSource MusicBombdidi(MonoBehaviour aOwner)
    {
        return Play("MusicBombdidi");
    }

    public static void MusicBomb() { Music("MusicBomb"); }
    public static void MusicGlass() { Music("MusicGlass"); }
    public static void MusicLaser() { Music("MusicLaser"); }
    public static void MusicLightning() { Music("MusicLightning"); }
    public static void MusicRoleDeath() { Music("MusicRoleDeath"); }
    public static void Music跳() { Music("Music跳"); }
    public static void Music无敌撞() { Music("Music无敌撞"); }
    public static void Music死亡() { Music("Music死亡"); }
    public static void Music成功() { Music("Music成功"); }
    public static void Music按钮() { Music("Music按钮"); }
    public static void Music僵尸() { Music("Music僵尸"); }
    public static void Music骨头() { Music("Music骨头"); }
}
