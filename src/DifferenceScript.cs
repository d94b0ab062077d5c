/*
 * Lets the player drag on this UI element to pan the camera offset. OnPointerDown records the
 * touch point and the current difference, and OnDrag moves the offset against the drag at 40
 * pixels per unit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DifferenceScript : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    private Vector3 start_position;
    private Vector3 touch_position;
    private Vector3 camera_position;

    public void OnPointerDown(PointerEventData eventData) //Нажатие на объект
    {
        start_position = eventData.position;
        camera_position = UnderlyingScript.Instance.camera_script.difference;
    }

    public void OnDrag(PointerEventData eventData) //Перетаскивание объекта
    {
        touch_position.x = eventData.position.x - start_position.x;
        touch_position.y = eventData.position.y - start_position.y;

        // x stays between -5 minus the trailer's camera_difference and 5, and y between -1.5 and
        // 2; a 200-pixel drag to the right lowers x by 5.
        UnderlyingScript.Instance.camera_script.difference.x = Mathf.Clamp(camera_position.x - touch_position.x / 40f, -5 - SingletonScript.trailer_script.camera_difference, 5f);
        UnderlyingScript.Instance.camera_script.difference.y = Mathf.Clamp(camera_position.y - touch_position.y / 40f, -1.5f, 2f);
    }
}
