/*
 * Destroys its GameObject deadTime seconds after it awakes.
 */
using UnityEngine;

/// <summary>
/// プレハブを消します
/// </summary>
public class DestroyTime : MonoBehaviour
{
    public float deadTime;

    private void Awake()
    {
        Destroy(gameObject, deadTime);
    }
}
