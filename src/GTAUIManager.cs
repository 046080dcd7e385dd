/*
 * Shows and hides the enter-car and pick-up buttons through properties that read and set each
 * button's own active flag. Awake stores the newest instance in inst.
 */
using UnityEngine;

public class GTAUIManager : MonoBehaviour
{
    public static GTAUIManager inst;

    public GameObject carEnterBtn;
    public GameObject pickUpObjectBtn;

    public bool IsCarEnterBtnActive
    {
        get => carEnterBtn.activeSelf;
        set => carEnterBtn.SetActive(value);
    }

    public bool IsPickUpObjectBtnActive
    {
        get => pickUpObjectBtn.activeSelf;
        set => pickUpObjectBtn.SetActive(value);
    }

    void Awake()
    {
        inst = this;
    }
}
