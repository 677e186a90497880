/*
 * Drives the green gimmick selection panel. None, Warp and Trans each record the value 0, 1 or 2,
 * show the matching video object, highlight the matching button, play a sound cue and update the
 * Preview component on the GameController object. Start must run first, because it looks up
 * Preview, the sound player and the background Image by tag and collects the VideoPlayer of each
 * playerObj entry. Other code reads the choice through GetGreen, as SaveStatus does. When
 * isTutorial is set, the Preview resets are skipped, but the warp and transparent previews still
 * start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;

public class GimmickButton_Green : MonoBehaviour
{
    //緑色ギミック用のスクリプト
    //プレビュー画像と動画を動かす

    [SerializeField] GameObject[] playerObj; //動画のプレイヤーを設定
    [SerializeField] Button[] buttons; //ボタンを設定
    [SerializeField] TextMeshProUGUI[] text; //ボタンの文字を設定

    [SerializeField]bool isTutorial; //チュートリアルの時チェック

    CuePlayAtomExPlayer audioPlayer; //オーディオプレイヤー設定

    int green;

    VideoPlayer[] videoPlayers; //動画プレイヤーを格納
    Preview preview; //プレビュー画像のスクリプトを格納
    Image background; //背景を格納

    GameObject gimmickChangeSelectEffect; //ギミック変更選択時の動画を格納
    void Start()
    {
        preview = GameObject.FindGameObjectWithTag("GameController").GetComponent<Preview>();
        audioPlayer = GameObject.FindGameObjectWithTag("CueSheet").GetComponent<CuePlayAtomExPlayer>();

        // videoPlayers is sized from playerObj, so index i refers to the same object in both
        // arrays; VideoStart relies on that pairing.
        videoPlayers = new VideoPlayer[playerObj.Length];
        background = GameObject.FindGameObjectWithTag("Background").GetComponent<Image>();

        for(int i = 0; i < videoPlayers.Length; i++)
        {
            videoPlayers[i] = playerObj[i].GetComponent<VideoPlayer>();
        }
        
        // Highlights button 0 at startup, matching the default green value of 0.
        ChangeButtonColor(0);
    }

    //ギミック種類:なしを選択
    public void None()
    {
        SetGreen(0); 
        VideoStart(0); 
        ChangeButtonColor(0);
        audioPlayer.PlaySE(10);
        ResetPreview();
    }

    //ギミック種類:ワープを選択
    public void Warp()
    {
        SetGreen(1); 
        VideoStart(1); 
        ChangeButtonColor(1);
        audioPlayer.PlaySE(11);
        if(isTutorial==false)
        {
            // Every Preview call in this script passes 1 as the second argument, where the orange
            // panel passes 0; Warp resets with first argument 2 and Trans with 1.
            preview.ResetPreview(2, 1);
        }
        // The coroutine runs on this component, so it stops if this GameObject is deactivated or
        // destroyed.
        StartCoroutine(preview.WarpPreviewCorou(1));
    }

    //ギミック種類:透過を選択
    public void Trans()
    {
        SetGreen(2);
        VideoStart(2); 
        ChangeButtonColor(2);
        audioPlayer.PlaySE(12);
        if(isTutorial==false)
        {
            preview.ResetPreview(1, 1);
        }
        preview.StartTransparentPreview(1);
    }

    //ボタンの色を変更
    private void ChangeButtonColor(int i)
    {
        //ボタンが押されたときに処理を開始
        ColorBlock cb = buttons[i].colors;
        // cb starts as a copy of the chosen button's ColorBlock, which is a struct. Every button
        // therefore gets that button's remaining ColorBlock settings, and only normal, pressed and
        // selected colors differ. text needs at least as many entries as buttons, in the same
        // order.
        for(int j = 0; j < buttons.Length; j++)
        {
            // The chosen button turns cyan (0, 1, 1) with a white label; the others turn white
            // with grey (0.65) labels.
            if(j == i) //押されたボタンなら色を緑色に設定
            {
                cb.normalColor = new Color(0.0f, 1.0f, 1.0f);
                cb.pressedColor = new Color(0.0f, 1.0f, 1.0f);
                cb.selectedColor = new Color(0.0f, 1.0f, 1.0f);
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
        // Outside the tutorial, both green Preview slots used by Warp and Trans are reset.
        if(isTutorial==false)
        {
            preview.ResetPreview(1, 1);
            preview.ResetPreview(2, 1);
        }
    }

    //ルール設定画面の背景色を変更
    public void ChangeBackColor()
    {
        //背景色を設定
        background.color = new Color(0.85f, 0.714f, 0.518f);
    }
    
    //ルール設定画面が閉じられたら背景色を元に戻す
    public void ResetBackColor()
    {
        //ギミック変更時のエフェクトを非表示
        background.color = new Color(1.0f, 1.0f, 1.0f);
        // gimmickChangeSelectEffect is set only through SetGimmickEffect, so that call must come
        // before ResetBackColor.
        gimmickChangeSelectEffect.SetActive(false);
    }

    //以下の指定された数値通りの動画が流れる
    //0が経路なしの動画、1がワープの動画、2が透過の動画
    private void VideoStart(int i)
    {
        for (int j = 0; j < videoPlayers.Length; j++)
        {
            // Players are compared rather than indices, so an entry whose player compares equal to
            // the chosen one is left as it is.
            if (videoPlayers[j] != videoPlayers[i])
            {
                playerObj[j].SetActive(false);
            }
        }
        // Activated after the loop, so the chosen object always ends up visible.
        playerObj[i].SetActive(true);
    }

    //緑のギミックを確定
    public void SetGreen(int green)
    {
        this.green = green;
    }

    //緑のギミックを取得
    public int GetGreen()
    {
        return green;
    }

    //緑のギミック変更時に流れる、エフェクトを初めに取得する(上のUIsetActiveで使用)
    public void SetGimmickEffect(GameObject gimmickChangeEffect)
    {
        gimmickChangeSelectEffect = gimmickChangeEffect;
    }
}
