/*
 * Start and Update have empty bodies, so attaching this component has no effect.
 */
using UnityEngine;

public class GimmickControllerCopy : MonoBehaviour
{
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
