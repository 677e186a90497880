using UnityEngine;
using UnityEngine.EventSystems;

public class GCflag : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private TutorialManagerScript managerScript;

    [SerializeField]
    private MoveAniCtrl aniCtrl;
    // Start is called before the first frame update
    void Start()
    {
        managerScript = managerScript.gameObject.GetComponent<TutorialManagerScript>();
        aniCtrl = aniCtrl.gameObject.GetComponent<MoveAniCtrl>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //UIボタンが押された時の処理
    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("CLICK!!");
        aniCtrl.IsStop();
        managerScript.nextIvent();

    }
}
