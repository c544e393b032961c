/*
 * Lets the player drag a menu camera sideways by dragging across a UI RectTransform that shows
 * that camera's render texture, with the view kept between the min and max markers. InteriorToMenu
 * turns the pointer into a world offset from the camera centre. PickController's down and drag
 * events drive Down and Drag, and Down also picks up a character under the pointer and hands it to
 * the normal drag input. CheckDropInMenu sends a dropped character back to the menu when it is
 * released over this panel or the characters panel. In the editor, gizmos keep the markers aligned
 * and draw the allowed range.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Zalmera
{
    public class CameraDrag : MonoBehaviour
    {
        //STATIC
        public static CameraDrag instance;

        //REFERENCES
        public Transform min, max;
        public Camera menuCamera;

        /// <summary>
        /// Half-extents of the menu camera's view in world units: the height is orthographicSize
        /// and the width is scaled by the render texture's aspect ratio.
        /// </summary>
        float CameraWidth, CameraHeight;
        EventSystem eventsystem;
        Camera cameraObj;

        RectTransform trans;
        PickController pc;
        Transform cam;

        void Awake()
        {
            instance = this;
        }
        /// <summary>
        /// Divides the pointer's local point by half the rect size, so with a centred pivot the
        /// edges map to -1 and 1, then scales by the half-extents. Example: a rect 400 wide,
        /// CameraWidth 5 and local x 100 give 0.5, which is 2.5 world units right of centre.
        /// </summary>
        Vector3 InteriorToMenu()
        {
            Vector2 localPoint;
            Vector2 pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(trans, pos, cameraObj, out localPoint);

            float posX = localPoint.x / (trans.rect.width / 2);
            float posY = localPoint.y / (trans.rect.height / 2);


            return new Vector3(CameraWidth * posX, CameraHeight * posY);
        }
        // Use this for initialization
        void Start()
        {
            //Camera main
            cameraObj = Camera.main;

            // These checks only log, and Start goes on after them.
            if (cameraObj == null)
                Debug.LogError("Camera is null!");

            if (menuCamera == null)
                Debug.LogError("menuCamera is null!");

            if (menuCamera.targetTexture == null)
                Debug.LogError("menuCamera render texture is null!");

            CameraHeight = menuCamera.orthographicSize;
            // Example: orthographicSize 5 with a 1024x512 texture gives CameraWidth 10.
            CameraWidth = CameraHeight * menuCamera.targetTexture.width / menuCamera.targetTexture.height;

            Help.FillComponent<RectTransform>(gameObject, ref trans, Help.Fill.Default);
            Help.FillComponent<PickController>(gameObject, ref pc, Help.Fill.Default);
            // Down must run before Drag, because Down sets lastMenuPoint, which the drag deltas
            // are measured from.
            pc.OnMouseDrag += Drag;
            pc.OnMouseDown += Down;
            cam = menuCamera.transform;
            eventsystem = FindObjectOfType<EventSystem>();

        }

        void Drag()
        {
            if (enabled == false)
                return;
            
            UICharactersPanel.Instance.Drag();
            Vector3 TranslateCameraV3 = InteriorToMenu();

            // The delta is the pointer movement since the last event, in world units, and the
            // stored point is then moved to the current one.
            TranslateCameraV3 -= lastMenuPoint;
            lastMenuPoint = InteriorToMenu();

            //Disable vertical movements
            TranslateCameraV3.y = 0;
            // Moving the camera by -delta would push its right edge past max, so the delta is
            // shrunk by the excess. Example: camera x 0, CameraWidth 5, max 8 and delta x -4 give
            // a right edge of 9; altDelta is -1, so the delta becomes -3 and the right edge lands
            // on 8.
            if (cam.position.x + CameraWidth - TranslateCameraV3.x > max.position.x)
            {
                float altDelta = max.position.x - (cam.position.x + CameraWidth - TranslateCameraV3.x);
                TranslateCameraV3.x -= altDelta;
            }
            // This is the same clamp for the left edge against min.
            if (cam.position.x - CameraWidth - TranslateCameraV3.x < min.position.x)
            {
                float altDelta = (cam.position.x - CameraWidth - TranslateCameraV3.x) - min.position.x;
                TranslateCameraV3.x += altDelta;
            }
            // The camera moves against the pointer delta, so the shown content follows the finger.
            cam.Translate(-TranslateCameraV3);

        }

        Vector3 lastMenuPoint;

        void Down()
        {
            if (enabled == false)
                return;

            lastMenuPoint = InteriorToMenu();
            // A zero-direction raycast tests the single world point under the pointer in the menu
            // camera's view.
            RaycastHit2D hit = Physics2D.Raycast(cam.position + InteriorToMenu(), Vector2.zero);
            if (hit.collider != null)
            {
                CharController charC = hit.collider.GetComponentInParent<CharController>();

                if (charC != null)
                {
                    // The character is moved to the pointer at z -1000 and sorted on S_PICK at
                    // order 1000. A simulated mouse up then down makes the input code start a
                    // fresh drag on it.
                    Vector3 pos = InputManager.Instance.GetMousePosition;
                    charC.GetComponent<PickController>().SetSortingOrderTo(1000, "S_PICK");
                    pos.z = -1000;
                    charC.transform.position = pos;
                    InputManager.Instance.SimulateMUp();
                    InputManager.Instance.SimulateMDown();
                    charC.ResetVis();

                }
            }
        }

        /// <summary>
        /// Waits for the end of the frame before sending the character to the menu.
        /// </summary>
        IEnumerator WaitEndOfFrame(CharController c)
        {
            yield return new WaitForEndOfFrame();
            c.GoToMenu();
        }

        public void CheckDropInMenu(CharController charC)
        {
            // This only acts when the pointer is over some UI element; the character goes to the
            // menu if any UI hit under it has a CameraDrag or UICharactersPanel.
            if (eventsystem.IsPointerOverGameObject())
            {
                PointerEventData cursor = new PointerEventData(EventSystem.current);
                cursor.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                List<RaycastResult> results = new List<RaycastResult>();

                eventsystem.RaycastAll(cursor, results);

                bool go = false;

                if (results.Count > 0)
                {
                    foreach (var r in results)
                    {
                        if (r.gameObject.GetComponent<CameraDrag>() != null || r.gameObject.GetComponent<UICharactersPanel>() != null)
                        {
                            go = true;
                            break;
                        }
                    }
                }

                if (go == true)
                    StartCoroutine(WaitEndOfFrame(charC));
            }
        }

        /// <summary>
        /// In the editor, moves the markers to the camera's height and pushes them outward so the
        /// range covers at least the camera's view. It then draws that range as a rectangle one
        /// view tall.
        /// </summary>
        void OnDrawGizmos()
        {
            if (menuCamera == null)
                return;

            Gizmos.color = Color.red;

            if (min != null && max != null)
            {
                float CameraWidth = menuCamera.orthographicSize * menuCamera.targetTexture.width / menuCamera.targetTexture.height;

                if (min.position.y != menuCamera.transform.position.y || max.position.y != menuCamera.transform.position.y)
                {
                    min.position = new Vector3(min.position.x, menuCamera.transform.position.y, 0);
                    max.position = new Vector3(max.position.x, menuCamera.transform.position.y, 0);
                }

                if (min.position.x > menuCamera.transform.position.x - CameraWidth)
                {
                    min.position = new Vector3(menuCamera.transform.position.x - CameraWidth, menuCamera.transform.position.y, 0);
                }

                if (max.position.x < menuCamera.transform.position.x + CameraWidth)
                {
                    max.position = new Vector3(menuCamera.transform.position.x + CameraWidth, menuCamera.transform.position.y, 0);
                }

                Gizmos.DrawLine(min.position - Vector3.up * menuCamera.orthographicSize, min.position + Vector3.up * menuCamera.orthographicSize);
                Gizmos.DrawLine(max.position - Vector3.up * menuCamera.orthographicSize, max.position + Vector3.up * menuCamera.orthographicSize);

                Gizmos.DrawLine(min.position - Vector3.up * menuCamera.orthographicSize, max.position - Vector3.up * menuCamera.orthographicSize);
                Gizmos.DrawLine(min.position + Vector3.up * menuCamera.orthographicSize, max.position + Vector3.up * menuCamera.orthographicSize);
            }
        }
    }
}
