/*
 * Debug helpers: DumpTransform writes a Unity Transform hierarchy to DDLog as an indented text
 * tree, and the two VS helpers are a method with no effect and a constant flag.
 */
using System.Windows.Forms;
using UnityEngine;
using System.Text;

namespace RENLAVO
{
    //专门写Debug的
    public static class DDDebug
    {
        #region DebugVS

        /// <summary>
        /// Changes no state; it only computes two local zeros and returns.
        /// </summary>
        public static void BreakVCSharp()
        {
            int aForBreakpoint1 = 0;
            int aForBreakpoint2 = 0;
            if (aForBreakpoint1 + aForBreakpoint2 > 60)
            {
                return;
            }

        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public static bool NeedBreakVCSharp()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Recursive: the first call, made with sb null, creates the builder and is the only call
        /// that logs, while nested calls append to the same builder.
        /// </summary>
        public static void DumpTransform(Transform t, StringBuilder sb = null, int level = 0)
        {
            bool aIsTop = false;
            if (sb == null)
            {
                sb = new StringBuilder();
                aIsTop = true;
            }



            string aStr ="                                                                                                                         ";

            // Four spaces per level, capped at the length of the padding string; for example,
            // level 2 gives 8 spaces followed by "2.Name".
            if (level * 4 >= aStr.Length)
            {
                sb.Append(aStr);
            }
            else
            {
                sb.Append(aStr.Substring(0, level * 4));
            }

            sb.Append(level).Append('.').AppendLine(t.name);


            foreach (Transform item in t)
            {
                DumpTransform(item, sb, level + 1);
            }

            if (aIsTop)
            {
                DDLog.Log1("Transform结构", sb);
            }

        }
    }
}
