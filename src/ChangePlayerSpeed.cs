/*
 * Each SetSpeedRatio call toggles the player's speed multiplier between 1 and ratio, pushes it to
 * the PlayerController and shows it in an optional text label.
 */
using UnityEngine;

public class ChangePlayerSpeed : MonoBehaviour
{
    [SerializeField]
    private TMPro.TextMeshProUGUI textMeshProUGUI;

    [SerializeField]
    private float ratio = 1.25f;

    private float speedRatio = 1f;

    private bool isSpeedUp = false;

    //プレイヤーコントローラー
    private PlayerController playerController;

    // Start is called before the first frame update
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    public void SetSpeedRatio()
    {
        this.isSpeedUp = !this.isSpeedUp;

        if (isSpeedUp)
        {
            speedRatio = ratio;
        }
        else
        {
            speedRatio = 1f;
        }

        playerController.SetspeedChangeRatio(speedRatio);

        //nullじゃない時
        if(textMeshProUGUI != null)
        {
            // Shown with two decimals: the default ratio gives ×1.25 and normal speed gives ×1.00.
            textMeshProUGUI.text = $"×{speedRatio:f2}";
        }
    }
}
