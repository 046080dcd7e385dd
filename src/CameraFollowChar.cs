/*
 * Moves and turns a third-person camera rig in one of two modes. In Follow mode, Update adds up
 * vertical mouse input and FixedUpdate spends it on pitch while easing the rig behind and to the
 * right of the target's root. The follow distance shrinks while aiming and grows with the mass of
 * a carried object, and when no active target exists the rig looks for one among enabled player
 * controllers. In Orbit mode, LateUpdate turns the rig around the target from mouse input at the
 * last follow distance. Follow mode keeps the orbit yaw and pitch in step, so a mode switch starts
 * from the current view.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.ThirdPerson;

public class CameraFollowChar : MonoBehaviour
{
    public static CameraFollowChar inst;

    public Rigidbody target;
    Transform _rootTrans;

    /// <summary>
    /// Shared by both modes: Follow eases it toward 0.6, 2 or the mass-based value, and Orbit keeps
    /// the rig at whatever value it last reached.
    /// </summary>
    private float _distance = 1;
    const float _minDistance = 0.6f, _maxDistance = 2;

    /// <summary>
    /// These are offsets from the starting pitch _defXangle, not absolute angles; with a start of
    /// 10 the allowed pitch is -40 to 60.
    /// </summary>
    const float _maxXangle = 50, _minXangle = -50;

    float _curXangle;

    float _defXangle;
    const string _mouseY = "Mouse Y";
    /// <summary>
    /// Mouse Y input collected over frames between physics steps; FixedUpdate spends it and then
    /// clears it.
    /// </summary>
    float _mouseYDelta;

    [SerializeField]
    float followDelay;

    float followTimer;

    [Header("OrbitSettings")]
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    /// <summary>
    /// Orbit yaw (x) and pitch (y) in degrees, seeded in Start and rewritten by Follow mode each
    /// physics step.
    /// </summary>
    float x;
    float y;

    Vector3 axis;

    /// <summary>
    /// Read in Awake and put back on the child camera whenever the component is enabled again.
    /// </summary>
    float _lastFOV = 60;
    public CameraMode cameraMode;

    public enum CameraMode
    {
        Follow,
        Orbit
    }

    void Awake()
    {
        inst = this;
        if (target)
        {
            _rootTrans = target.transform.root;
        }

        _defXangle = transform.eulerAngles.x;

        _curXangle = transform.eulerAngles.x;

        // A Camera must exist on this object or one of its children, or this line throws.
        _lastFOV = GetComponentInChildren<Camera>().fieldOfView;
    }

    void Start()
    {
        Vector3 angles = transform.eulerAngles;

        x = angles.y;
        y = angles.x;

        // Starts the rig one unit behind the target so the first follow steps begin nearby.
        if (target)
            transform.position = target.position - target.transform.forward;

        cameraMode = CameraMode.Follow;
    }

    private void OnEnable()
    {
        if (_lastFOV > 0)
        {
            GetComponentInChildren<Camera>().fieldOfView = _lastFOV;
        }
    }

    void Update()
    {
        if (cameraMode == CameraMode.Follow)
            _mouseYDelta += CrossPlatformInputManager.GetAxis(_mouseY);
    }

    void FixedUpdate()
    {
        if(cameraMode == CameraMode.Follow)
        {
            if (target && target.gameObject.activeSelf)
            {
                if (TargetImage.IsAimModeOn)
                {
                    // Each step closes the gap by fixedDeltaTime of what remains: at 0.02 s, going
                    // from 2 toward 0.6, the first step moves by 0.028 to 1.972.
                    _distance += (_minDistance - _distance) * Time.fixedDeltaTime;
                }
                else
                {
                    _distance += (_maxDistance - _distance) * Time.fixedDeltaTime;
                }

                // A factor of 7 * fixedDeltaTime (0.14 at 0.02 s) smooths both heading and
                // position toward the root.
                transform.forward = Vector3.Lerp(transform.forward, _rootTrans.forward, Time.fixedDeltaTime * 7);

                // The goal point lies _distance behind the target along the root's forward, 0.75
                // up and 0.5 to the right.
                transform.position = Vector3.Lerp(transform.position, target.position -
                    _rootTrans.forward * _distance + Vector3.up * 0.75f + _rootTrans.right * 0.5f, Time.fixedDeltaTime * 7);

                // LookAt replaces the smoothed forward set above and aims five units ahead of the
                // target; only the pitch line further down changes it again.
                transform.LookAt(target.position + _rootTrans.forward * 5);


                // A target whose root has no GTAThirdPersonCharacter is followed as one that
                // carries nothing.
                CharPickingUpObject pickUpController = target.transform.root.GetComponent<GTAThirdPersonCharacter>()?.PickUpObjectController;

                if (pickUpController != null &&
                    pickUpController.PickedObject != null)
                {

                    // Target distance grows with the carried object's mass: mass 1650 gives
                    // 1650*2/1650+2 = 4, while a very light object gives about 2.
                    float massDistance =
                        pickUpController.PickedObject.GetComponent<Rigidbody>().mass * 2 / 1650 + _maxDistance;


                    // This easing runs after the aim or normal one in the same step, so a carried
                    // object pulls _distance toward the mass-based value.
                    _distance += (massDistance - _distance) * Time.fixedDeltaTime;

                }
                else if (!TargetImage.IsAimModeOn)
                {
                    // Outside aim mode and with nothing carried, the easing toward 2 runs a second
                    // time in this step.
                    _distance += (_maxDistance - _distance) * Time.fixedDeltaTime;
                }
            }
            else
            {
                // Every enabled controller that has more than one Rigidbody under it replaces the
                // target, so the last such one in the returned array wins. Index 1 skips the first
                // Rigidbody in the search order, which includes the controller's own object.
                foreach (var character in FindObjectsOfType<GTAThirdPersonUserControl>())
                {
                    if (character != null && character.enabled)
                    {
                        if (character.transform.GetComponentsInChildren<Rigidbody>().Length > 1)
                        {
                            target = character.transform.GetComponentsInChildren<Rigidbody>()[1];
                        }

                        if (target)
                        {
                            _rootTrans = target.transform.root;
                        }
                    }
                }

            }

            // Moving the mouse up lowers the x angle, which tilts the camera up, at 1.2 degrees
            // per input unit; this runs even when no target was found.
            _curXangle -= _mouseYDelta * 1.2f;
            _mouseYDelta = 0;

            // The clamp works on the stored angle rather than a value read back from eulerAngles,
            // which Unity reports in the range 0 to 360.
            _curXangle = Mathf.Clamp(_curXangle, _minXangle + _defXangle, _maxXangle + _defXangle);

            transform.eulerAngles = new Vector3(_curXangle, transform.eulerAngles.y, transform.eulerAngles.z);

            x = transform.eulerAngles.y;
            y = transform.eulerAngles.x;
        }
    }

    /// <summary>
    /// Swaps the followed body at runtime. A null target keeps the old root, and the next
    /// FixedUpdate then searches for a new target.
    /// </summary>
    public void SetTarget(Rigidbody target)
    {
        this.target = target;

        if (target)
        {
            _rootTrans = target.transform.root;
        }

       

    }

    void LateUpdate()
    {
        if(cameraMode == CameraMode.Orbit)
        {
            if (target)
            {
                // The 0.02 factor scales the speeds per frame; input is not multiplied by
                // deltaTime, so the turn rate depends on the frame rate.
                x += CrossPlatformInputManager.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= CrossPlatformInputManager.GetAxis(_mouseY) * ySpeed * 0.02f;

                y = ClampAngle(y, yMinLimit, yMaxLimit);

                Quaternion rotation = Quaternion.Euler(y, x, 0);
                // With yaw 0 and pitch 0 and a distance of 2, the rig sits 2 units behind the
                // target along -z.
                Vector3 position = rotation * new Vector3(0.0f, 0.0f, -_distance) + target.position;

                // A factor of 10 * deltaTime smooths the motion; for frames longer than 0.1 s,
                // Lerp clamps the factor to 1 and the rig snaps to the goal.
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 10 * Time.deltaTime);
                transform.position = Vector3.Lerp(transform.position, position, 10 * Time.deltaTime);
            }
        }

       
    }

    /// <summary>
    /// Brings an angle beyond ±360 back by one turn and then limits it to min..max; for example,
    /// 370 becomes 10 before the clamp.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
