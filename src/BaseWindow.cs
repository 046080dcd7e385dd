/*
 * Brings this window's Canvas in front of every active Canvas when enabled or shown, by setting
 * its sortingOrder one above the highest found; closing destroys the window's GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class BaseWindow : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        SetToFront();
    }

    private void SetToFront()
    {
        transform.SetAsLastSibling();
        Canvas[] canvases = FindObjectsOfType<Canvas>();
        if (canvases.Length > 0)
        {
            System.Array.Sort(canvases, delegate (Canvas x, Canvas y)
            {
                if (x.sortingOrder > y.sortingOrder)
                    return 1;
                else if (x.sortingOrder < y.sortingOrder)
                    return -1;
                else
                    return 0;
            });

            // The sort is ascending, so the last entry holds the highest order, which may be this
            // Canvas itself. For example, with a top order of 5, this Canvas becomes 6.
            GetComponent<Canvas>().sortingOrder = canvases[canvases.Length - 1].sortingOrder + 1;
        }
    }

    protected virtual void Show()
    {
        SetToFront();
    }

    protected virtual void Close()
    {
        Destroy(this.gameObject);
    }
}
