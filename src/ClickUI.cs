/*
 * Hides DefinePanel when the object wakes and shows it again when this UI element is clicked
 * through the EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickUI : MonoBehaviour, IPointerClickHandler
{
    public GameObject DefinePanel;

    public void Awake()
    {
        DefinePanel.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("アンパンマン");

        DefinePanel.SetActive(true);
    }
}
