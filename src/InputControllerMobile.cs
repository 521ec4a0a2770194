/*
 * Each frame takes the drag delta from the aim touch area, flips its vertical axis, scales it by
 * TouchSensMult and hands it to the sibling RotationController; OnGUI draws only the aim area.
 */
using UnityEngine;

public class InputControllerMobile : MonoBehaviour
{
    public float TouchSensMult = 0.05f;

    private RotationController RController;

    public TouchScreenVal touchAim;
    public TouchScreenVal touchShoot;
    public TouchScreenVal touchZoom;
    public TouchScreenVal touchJump;
    public TouchScreenVal touchSwitch;

    public Texture2D ImgButton;


    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void Awake()
    {
        // Update uses this without a null check, so the same GameObject needs a
        // RotationController.
        RController = GetComponent<RotationController>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 mouseAim = touchAim.OnDragDirectionMultiTouch(true);

        RController.Aim(new Vector2(mouseAim.x, -mouseAim.y) * TouchSensMult);
    }


    void OnGUI()
    {
        touchAim.Draw();
    }
}
