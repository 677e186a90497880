/*
 * Wraps two CRI ADX players, one for background music and one for sound effects, each bound to a
 * cue sheet whose cue list is indexed by number. Start waits until the cue sheets finish loading,
 * then builds the players and starts the BGM chosen in the inspector. Until then the players are
 * null, so PlayBGM, PlaySE and the status getters rely on Start having finished. Both players are
 * disposed when the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CriWare;

public class CuePlayAtomExPlayer : MonoBehaviour
{
    [SerializeField]
    private int BGMNum;

    private CriAtomEx.CueInfo[] BGMCueInfoList;   //Cueリストを管理するオブジェクト
    private CriAtomExPlayer atomExBGMPlayer;
    private CriAtomExAcb atomExBGMAcb;

    private CriAtomEx.CueInfo[] SECueInfoList;   //Cueリストを管理するオブジェクト
    private CriAtomExPlayer atomExSEPlayer;
    private CriAtomExAcb atomExSEAcb;

    /// <summary>
    /// Written as a coroutine so Unity can spread Start over frames while
    /// CriAtom.CueSheetsAreLoading is true.
    /// </summary>
    IEnumerator Start()
    {
        while (CriAtom.CueSheetsAreLoading)
        {
            yield return null;
        }

        atomExBGMPlayer = new CriAtomExPlayer();
        atomExBGMPlayer.SetVolume(0.8f);

        atomExSEPlayer = new CriAtomExPlayer();
        atomExSEPlayer.SetVolume(0.5f);

        //BGM
        //キューシートからCriAtomExAcbオブジェクトを取得
        atomExBGMAcb = CriAtom.GetAcb("Assem_BGM");

        //Cue情報リストを取得
        BGMCueInfoList = atomExBGMAcb.GetCueInfoList();

        //SE
        //キューシートからCriAtomExAcbオブジェクトを取得
        atomExSEAcb = CriAtom.GetAcb("Assem_SFX");

        //Cue情報リストを取得
        SECueInfoList = atomExSEAcb.GetCueInfoList();

        PlayBGM(BGMNum);

        // The two AISAC controls start at 0 and 1 right after playback begins; SetBGMAISAC can
        // change them later.
        SetBGMAISAC(0, 1);
    }

    private void OnDestroy()
    {
        atomExBGMPlayer?.Dispose();
        atomExSEPlayer?.Dispose();
    }

    //BGM再生
    public void PlayBGM(int BGMNum)
    {
        // Stops the current music first, so only one BGM cue plays on this player at a time.
        if (GetIsPlayingBGM())
        {
            atomExBGMPlayer.Stop();
        }
        
        
        // The number indexes the cue list of the Assem_BGM sheet, and the cue is selected by that
        // entry's name; an index outside the list throws.
        atomExBGMPlayer.SetCue(atomExBGMAcb, BGMCueInfoList[BGMNum].name);
        atomExBGMPlayer.Start();
    }

    //SE再生
    public void PlaySE(int SENum)
    {
        //すでに再生しているとき
        if(atomExSEPlayer.GetStatus() == CriAtomExPlayer.Status.Playing)
        {
            // A new sound effect cuts off the one still playing, so CallBackCheck only waits for
            // the latest sound.
            atomExSEPlayer.Stop();
        }

        atomExSEPlayer.SetCue(atomExSEAcb, SECueInfoList[SENum].name);
        atomExSEPlayer.Start();
    }

    //BGMが再生中かどうか
    public bool GetIsPlayingBGM()
    {
        return atomExBGMPlayer.GetStatus() == CriAtomExPlayer.Status.Playing;
    }
    //SEが再生中かどうか
    public bool GetIsPlayingSE()
    {
        return atomExSEPlayer.GetStatus() == CriAtomExPlayer.Status.Playing;
    }

    //AISACの値をセット
    public void SetBGMAISAC(float aisac1Num, float aisac2Num)
    {
        // With this null check, calls made before Start has created the player do nothing.
        if(atomExBGMPlayer != null)
        {
            atomExBGMPlayer.SetAisacControl("AisacControl_00", aisac1Num);
            atomExBGMPlayer.SetAisacControl("AisacControl_01", aisac2Num);
            // UpdateAll applies the new AISAC values to the sound already playing, not only to the
            // next one started.
            atomExBGMPlayer.UpdateAll();
        }
        
    }
}
