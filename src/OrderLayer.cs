/*
 * Sets a sprite's draw order relative to its original sorting order, and swaps its sprite to show
 * damage.
 */
using UnityEngine;

public class OrderLayer : MonoBehaviour {
    public Sprite[] states;
    bool orderSet = false;
    int order = 0;

    void Awake ()
    {
        if (!orderSet)
        {
            order = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
            orderSet = true;
        }
    }

    /// <summary>
    /// The base order is read only once, so repeated calls replace the offset instead of stacking
    /// it: base 2 and _order -15 give 2 - 150 + 1001 = 853.
    /// </summary>
    public void SetOrder(int _order)
    {
        if (!orderSet)
        {
            orderSet = true;
            order = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
        }
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = order + _order * 10 + 1001;
    }

    /// <summary>
    /// life 0.5 with four sprites picks index 2; life 1 gives 4, which is past the end and resets
    /// to index 0.
    /// </summary>
    public void SetLife(float life)
    {
        int id = (int)Mathf.Floor(life * states.Length);
        if (id < 0)
        {
            id = 0;
        }
        if (id > states.Length - 1)
        {
            id = 0;
        }
        if (states.Length > life)
        {
            GetComponent<SpriteRenderer>().sprite = states[id];
        }
    }
}
