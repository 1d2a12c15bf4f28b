/*
 * Stub more-apps service whose Open only shows a message box.
 */
using UnityEngine;
using RENLAVO;

namespace RENLAVO
{
    class DDEmptyMoreApps : IDDMoreApps
    {
        public DDEmptyMoreApps()
        {
        }

        public void Open()
        {
            DDMsg.msgBox("你点击了MoreApps");
        }
    }
}
