/*
 * An empty component with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class End : MonoBehaviour
{
}
