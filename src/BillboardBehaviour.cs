/*
 * Each frame turns the object's forward axis toward the main camera, or, with _simpleY off,
 * directly away from it.
 */
using UnityEngine;

public class BillboardBehaviour : MonoBehaviour
{
    [SerializeField] private bool _simpleY;

    private void Update()
    {
        if (_simpleY)
            transform.LookAt(Camera.main.transform.position);
        else
            transform.LookAt(2*transform.position - Camera.main.transform.position);

    }
}
