/*
 * Start and Update have empty bodies, so attaching this component has no effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;

public class GreenButton1 : MonoBehaviour
{
    void Start()
    {
        
    }

   
    void Update()
    {
        
    }
}
