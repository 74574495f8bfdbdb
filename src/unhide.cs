/*
 * Makes the mouse cursor visible once at start.
 */
using UnityEngine;

public class unhide : MonoBehaviour
{
    void Start()
    {
        Cursor.visible = true;
    }
}
