/*
 * Stores gradient ramp settings as an asset that can be created from the editor's Create menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class RampAsset : ScriptableObject
{
    public Gradient gradient = new Gradient();
    public int size = 16;
    public bool overwriteExisting = true;
    public bool up;
}
