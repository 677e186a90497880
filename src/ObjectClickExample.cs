/*
 * Hides a panel in Awake, then shows it when this object receives a pointer click through the
 * EventSystem, logging a message first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectClickExample : MonoBehaviour, IPointerClickHandler {

public GameObject DefinePanel;
   public void Awake() {
           DefinePanel.SetActive(false);
       }
   
   public void OnPointerClick (PointerEventData eventData) {
      
       Debug.Log("アンパンマン");
       DefinePanel.SetActive(true);
   
   }
}
