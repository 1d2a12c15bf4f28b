/*
 * Writes lines to the Unity console. Arguments are joined with a comma and a space, and a null
 * argument shows as the word null. LogMethod puts the caller's type and method name in front.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace RENLAVO
{
    public static class DDLog
    {
        public static void Log(params object[] aArgs)
        {
            UnityEngine.Debug.Log(Join(aArgs));
        }

        public static void Log1(string aTitle, object aValue)
        {
            UnityEngine.Debug.Log(aTitle + ": " + aValue);
        }

        /// <summary>
        /// Logs the calling method's name, then the arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogMethod(params object[] aArgs)
        {
            // Frame 0 is LogMethod itself and frame 1 is its caller. NoInlining keeps LogMethod as
            // a frame of its own, so that count stays right.
            var aMethod = new StackFrame(1).GetMethod();
            UnityEngine.Debug.Log(aMethod.DeclaringType.Name + "." + aMethod.Name + "() " + Join(aArgs));
        }

        static string Join(object[] aArgs)
        {
            return string.Join(", ", System.Array.ConvertAll(aArgs, (object aArg) => aArg == null ? "null" : aArg.ToString()));
        }
    }
}
