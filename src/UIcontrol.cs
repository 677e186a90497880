/*
 * OnClickNanido deactivates this object and Activestage reactivates it.
 */
using UnityEngine;

public class UIcontrol : MonoBehaviour
{
    public void OnClickNanido() {
        Debug.Log("難易度選択");
        gameObject.SetActive(false);
    }

    public void Activestage() {
        gameObject.SetActive(true);
    }
}
