/*
 * Drives the orange gimmick selection panel. None, Warp and Trans each store 0, 1 or 2 in orange,
 * show the matching video object, tint the matching button orange, play a sound cue and update the
 * shared Preview found on the GameController object. Start must run first, because it looks up
 * Preview, the sound player and the background Image by tag and collects the VideoPlayer of each
 * playerObj entry. GetOrange exposes the choice, and SaveStatus reads it when the player touches
 * its object. When isTutorial is set, the Preview resets are skipped, but the warp and transparent
 * previews still start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;

public class GimmickButton_Orange : MonoBehaviour
{
    //橙色ギミック用のスクリプト
    //プレビューと動画を動かす
    
    [SerializeField] GameObject[] playerObj; //動画のプレイヤーを設定
    [SerializeField] Button[] buttons; //ボタンを設定
    [SerializeField] TextMeshProUGUI[] text; //ボタンの文字を設定

    [SerializeField]bool isTutorial; //チュートリアルの時チェック

    Preview preview; //プレビュー画像のスクリプトを格納
    CuePlayAtomExPlayer audioPlayer; //オーディオプレイヤー設定

    int orange;

    VideoPlayer[] videoPlayers; //動画プレイヤーを格納
    Image background; //背景を格納

    GameObject gimmickChangeSelectEffect; //ギミック変更選択時の動画を格納

    void Start()
    {
        preview = GameObject.FindGameObjectWithTag("GameController").GetComponent<Preview>();
        audioPlayer = GameObject.FindGameObjectWithTag("CueSheet").GetComponent<CuePlayAtomExPlayer>();
        
        // videoPlayers mirrors playerObj index for index, which VideoStart depends on.
        videoPlayers = new VideoPlayer[playerObj.Length];
        background = GameObject.FindGameObjectWithTag("Background").GetComponent<Image>();

        for(int i = 0; i < videoPlayers.Length; i++)
        {
            videoPlayers[i] = playerObj[i].GetComponent<VideoPlayer>();
        }

        // Highlights button 0 at startup, matching the default orange value of 0.
        ChangeButtonColor(0);
    }
    
    
    //ギミック変更モーダルの、ギミック種類:なしを押した時の処理
    //グラフィック画像のセット、画像を橙のギミックは無しに設定
    //以下UIを動かすスクリプトを起動させるのは同じ
    public void None()
    {
        SetOrange(0); 
        VideoStart(0);
        ChangeButtonColor(0);
        audioPlayer.PlaySE(10); 
        ResetPreview();
    }

    public void Warp()
    {
        SetOrange(1); 
        VideoStart(1);
        ChangeButtonColor(1); 
        audioPlayer.PlaySE(11);
        if(isTutorial==false)
        {
            // Every Preview call here passes 0 as the second argument, where the green panel
            // passes 1; Warp resets with first argument 2 and Trans with 1.
            preview.ResetPreview(2, 0);
        }
        // The coroutine belongs to this component and stops if its GameObject is deactivated or
        // destroyed.
        StartCoroutine(preview.WarpPreviewCorou(0));
    }
    public void Trans()
    {
        SetOrange(2); 
        VideoStart(2);
        ChangeButtonColor(2);
        audioPlayer.PlaySE(12); 
        if(isTutorial==false)
        {
            preview.ResetPreview(1, 0);
        }
        preview.StartTransparentPreview(0);
    }

    //ボタンの色を変更
    private void ChangeButtonColor(int i)
    {
        //ボタンが押されたときに処理を開始
        ColorBlock cb = buttons[i].colors;
        // cb is a copy of the chosen button's ColorBlock struct, so all buttons inherit that
        // button's other ColorBlock settings and only normal, pressed and selected colors change
        // per button. text needs at least as many entries as buttons, in the same order.
        for(int j = 0; j < buttons.Length; j++)
        {
            // The chosen button becomes orange (1, 0.5, 0) with a white label; the rest become
            // white with grey (0.65) labels.
            if(j == i) //押されたボタンなら色を橙色に設定
            {
                cb.normalColor = new Color(1.0f, 0.5f, 0.0f);
                cb.pressedColor = new Color(1.0f, 0.5f, 0.0f);
                cb.selectedColor = new Color(1.0f, 0.5f, 0.0f);
                text[j].color = Color.white;
            }
            else //それ以外のボタンを設定
            {
                cb.normalColor = new Color(1.0f, 1.0f, 1.0f);
                cb.pressedColor = new Color(1.0f, 1.0f, 1.0f);
                cb.selectedColor = new Color(1.0f, 1.0f, 1.0f);
                text[j].color = new Color(0.65f, 0.65f, 0.65f);
            }
            buttons[j].colors = cb;
        }
    }

    //プレビューをリセット
    public void ResetPreview()
    {
        // Outside the tutorial, both orange Preview slots touched by Warp and Trans are reset.
        if(isTutorial==false)
        {
            preview.ResetPreview(1, 0);
            preview.ResetPreview(2, 0);
        }
    }

    //ルール設定画面の背景色を変更
    public void ChangeBackColor()
    {
        //背景色を設定
        background.color = new Color(0.612f, 0.867f, 0.686f);
    }
    //ルール設定画面が閉じられたら背景色を元に戻す
    public void ResetBackColor()
    {
        //ギミック変更時のエフェクトを非表示
        background.color = new Color(1.0f, 1.0f, 1.0f);
        // gimmickChangeSelectEffect is assigned only by SetGimmickEffect, which therefore has to
        // run before ResetBackColor.
        gimmickChangeSelectEffect.SetActive(false);
        
    }

    //以下の指定された数値通りの動画が流れる
    //0が経路なしの動画、1がワープの動画、2が透過の動画
    private void VideoStart(int i)
    {
        for (int j = 0; j < videoPlayers.Length; j ++)
        {
            // Compares players, not indices, so an entry whose player equals the chosen one is not
            // deactivated.
            if (videoPlayers[j] != videoPlayers[i])
            {
                playerObj[j].SetActive(false);
            }
        }
        // Activated last, so the chosen object is always visible after the call.
        playerObj[i].SetActive(true);
    }
    //橙のギミックを確定
    public void SetOrange(int orange)
    {
        this.orange = orange;
    }
    //橙のギミックを取得
    public int GetOrange()
    {
        return orange;
    }

    //橙のギミック変更時に流れる、エフェクトを初めに取得する(上のUIsetActiveで使用)
    public void SetGimmickEffect(GameObject gimmickChangeEffect)
    {
        gimmickChangeSelectEffect = gimmickChangeEffect;
    }
}
