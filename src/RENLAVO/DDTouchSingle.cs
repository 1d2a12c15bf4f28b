/*
 * A finger always wins over the mouse. With the mouse, a press, a hold and a release become Began,
 * then Moved or Stationary, then Ended. Each delta is how far the pointer moved since the previous
 * frame. mLastMouse is updated every frame, even when nothing is pressed, so a new press measures
 * from a fresh point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// Each frame turns the first finger, or else the left mouse button, into a DDTouch for the
    /// callbacks.
    /// </summary>
    public class DDTouchSingle : MonoBehaviour
    {
        List<DDTouchCallback> mCallbacks = new List<DDTouchCallback>();
        Vector2 mLastMouse;

        public void AddCallback(DDTouchCallback aCallback)
        {
            mCallbacks.Add(aCallback);
        }

        void Update()
        {
            DDTouch aTouch = null;
            Vector2 aMouse = Input.mousePosition;
            if (Input.touchCount > 0)
            {
                Touch aFinger = Input.GetTouch(0);
                aTouch = new DDTouch { Phase = aFinger.phase, DeltaPosition = aFinger.deltaPosition };
            }
            else if (Input.GetMouseButtonDown(0))
            {
                aTouch = new DDTouch { Phase = TouchPhase.Began, DeltaPosition = Vector2.zero };
            }
            else if (Input.GetMouseButton(0))
            {
                Vector2 aDelta = aMouse - mLastMouse;
                // If the pointer was at (100, 50) last frame and is at (103, 50) now, this gives
                // Moved with a delta of (3, 0). If it has not moved, it gives Stationary with a
                // zero delta.
                aTouch = new DDTouch { Phase = aDelta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved, DeltaPosition = aDelta };
            }
            else if (Input.GetMouseButtonUp(0))
            {
                aTouch = new DDTouch { Phase = TouchPhase.Ended, DeltaPosition = aMouse - mLastMouse };
            }
            mLastMouse = aMouse;

            if (aTouch != null)
            {
                // The loop runs over a copy, so a callback can add callbacks while it runs. Every
                // callback gets the same DDTouch object.
                foreach (DDTouchCallback aCallback in mCallbacks.ToArray())
                {
                    aCallback(aTouch);
                }
            }
        }
    }
}
