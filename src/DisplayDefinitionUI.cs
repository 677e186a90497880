/*
 * At start, gives the buttons in both definition panels the shared selection effect, then hides
 * both panels. A click while the game is stopped opens the green panel, tints the image tagged
 * Background light green and shows the selection effect, which is also handed to Stop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DisplayDefinitionUI : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private GameObject definitionUIGreen;

    [SerializeField]
    private GameObject definitionUIOrange;

    [SerializeField]
    private GameObject selectEffect;

    private Image background;

    public void Start()
    {
        definitionUIGreen.GetComponentInChildren<GimmickButton_Green>().SetGimmickEffect(selectEffect);

        definitionUIOrange.GetComponentInChildren<GimmickButton_Orange>().SetGimmickEffect(selectEffect);

        definitionUIGreen.SetActive(false);
        definitionUIOrange.SetActive(false);

        background = GameObject.FindGameObjectWithTag("Background").GetComponent<Image>();

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(Stop.instance.isStop)
        {

            definitionUIGreen.SetActive(true);
            // Components run from 0 to 1; on a 0 to 255 scale this is about 156, 221, 175.
            background.color = new Color(0.612f, 0.867f, 0.686f);
            selectEffect.SetActive(true);
            Stop.instance.SetGimmickEffect(selectEffect);
        }
    }
}
