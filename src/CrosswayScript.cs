/*
 * Marks a crossing: when the truck, a cargo vehicle or the trailer enters its trigger, its index
 * is stored in SingletonScript, the switch button is hidden and UnderlyingScript.Switch(true)
 * runs.
 */
using UnityEngine;

public class CrosswayScript : MonoBehaviour
{
    public int crossway_index; //Порядковый номер перекрестка

	private void OnTriggerEnter2D(Collider2D collider) //Столкновение с объектом
	{       
        if (collider.GetComponent<TransportScript>() != null || collider.GetComponent<CargoTransportScript>() != null || collider.GetComponent<TrailerScript>() != null) //Если игрок касается перекрестка
        {
            SingletonScript.crossway_index = crossway_index;
            UnderlyingScript.Instance.switch_button.SetActive(false);
            UnderlyingScript.Instance.Switch(true);
        }
    }
}
