/*
 * Measures pointer drag as per-frame deltas: while on, dx and dy hold the pointer's movement since
 * the last frame multiplied by the frame time, and they read zero when off. A release switches the
 * component off, so another drag needs SetIsOn(true).
 */
using UnityEngine;

namespace LANRIDOR
{
    public class SimpleSwipe : MonoBehaviour {

        public float dx, dy;
        public bool isOn = true;
        public bool isUnscaledDeltaTime;

        private float mouseCurrX, mousePrevX;
        private float mouseCurrY, mousePrevY;
        bool isTracking;
        float dt; 

        public void SetIsOn (bool b) {
            isOn = b;

            if (!isOn)
            {
                mouseCurrX = 0;
                mousePrevX = 0;
                mouseCurrY = 0;
                mousePrevY = 0;
                dy = 0;
                dx = 0;
            }
        }

        void Update () 
        {
            if (isOn)
            {
                if (Input.GetMouseButtonDown(0)) 
                {
                    // Opens a 1000-second tracking window; once dt drops below zero tracking
                    // stops.
                    dt = 1000;
                    isTracking = true;
                    dy = 0;
                    mouseCurrX = Input.mousePosition.x;
                    mousePrevX = mouseCurrX;
                    mouseCurrY = Input.mousePosition.y;
                    mousePrevY = mouseCurrY;
                }

                if (Input.GetMouseButtonUp(0)) 
                {
                    // Release turns the component off; the next Update then zeroes dx and dy in
                    // the else branch.
                    isOn = false;
                    isTracking = false;
                    dy = 0;
                    dx = 0;
                }

                if (dt < 0) 
                {
                    dt = 0;
                    isTracking = false;
                }
                else
                {
                    if (isUnscaledDeltaTime) dt -= Time.unscaledDeltaTime;
                    else dt -= Time.deltaTime;
                    if (isTracking) 
                    {
                        mousePrevX = mouseCurrX;
                        mouseCurrX = Input.mousePosition.x;
                        // The press frame gives a delta of 0 because previous and current
                        // positions were just set equal.
                        dx = mouseCurrX - mousePrevX;
                        mousePrevY = mouseCurrY;
                        mouseCurrY = Input.mousePosition.y;
                        dy = mouseCurrY - mousePrevY;
                    }
                }

                // Scaling runs every frame, so after tracking stops the last values shrink each
                // frame instead of resetting; a 30-pixel move at 0.02 s gives 0.6.
                if (isUnscaledDeltaTime)
                {
                    dx *= Time.unscaledDeltaTime;
                    dy *= Time.unscaledDeltaTime;                
                }
                else
                {
                    dx *= Time.deltaTime;
                    dy *= Time.deltaTime;                
                }
            }
            else
            {
                dx = 0;
                dy = 0;
            }
        }
    }
}
