/*
 * Scrolls the renderer's main texture offset by OffsetSpeed per second, scaled by frame time.
 */
using UnityEngine;

public class BaseTextureAnimator : MonoBehaviour
{
    public Vector2 OffsetSpeed;

    private void Update()
    {
        gameObject.GetComponent<Renderer>().material.mainTextureOffset += OffsetSpeed * Time.deltaTime;
    }
}
