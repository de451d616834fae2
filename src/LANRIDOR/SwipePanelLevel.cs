/*
 * Drags the level panel horizontally: SetActiveSwipe(true) records the pointer and panel start,
 * and while on, Update eases the panel's x toward its start plus the pointer's horizontal offset,
 * keeping it between leftBorderX and half the screen width.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace LANRIDOR
{
    public class SwipePanelLevel : MonoBehaviour 
    {
        public bool isOn;

        public float speed = 1;
        public float leftBorderX;

        Transform tr;
        RectTransform rtr;
        Vector3 target;
        Vector3 targetStart;
        Vector3 posStart;
        Vector3 posDelta; 
        float px;

        void Awake()
        {
            tr = GetComponent<Transform>();
            rtr = GetComponent<RectTransform>();
        }

        public void SetActiveSwipe(bool b)
        {
            isOn = b;

            if (isOn)
            {
                targetStart = Input.mousePosition;
                posStart = tr.position;
                px = tr.position.x;
            }
        }

        void Update()
        {
            if (isOn)
            {
                target = posStart + new Vector3((Input.mousePosition - targetStart).x, 0, 0);

                // Lerp by deltaTime * speed covers that fraction of the remaining gap each frame;
                // at speed 1 and 60 fps about 1/60.
                px = Mathf.Lerp(px, target.x, Time.deltaTime * speed);
                tr.position = new Vector3(px, tr.position.y, tr.position.z);

                // leftBorderX is set by MenuManager for more than eight levels; px is clamped too
                // so easing resumes from the border.
                if (leftBorderX > tr.position.x)
                {
                    tr.position = new Vector3(leftBorderX, tr.position.y, tr.position.z);
                    px = leftBorderX;
                }
                else
                {
                    Vector3 pos = tr.position;
                    if (pos.x > (Screen.width / 2))
                    {
                        tr.position = new Vector3(Screen.width / 2, tr.position.y, tr.position.z);
                        px = Screen.width / 2;
                    }
                }
            }
        }
    }
}
