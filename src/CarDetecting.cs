/*
 * Each frame decides which action buttons the UI shows for the object this component sits on. The
 * pick-up button turns on only when the object's GTAThirdPersonCharacter allows picking up and a
 * pickable object within 3.5 units moves slower than 1 unit per second. The car-enter button turns
 * on when a StayCar is within 3.5 units. Otherwise it turns on only when the nearest RCC car in
 * that range is slower than 1 unit per second and is not part of a CarRacing.
 */
using UnityEngine;

public class CarDetecting : MonoBehaviour
{
    Transform m_transform;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Awake()
    {
        m_transform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        FindPickableObject();

        // A StayCar in range takes priority; the RCC car check runs only when none is found.
        Transform nearestStayCarTrans = StayCar.CompareDistanceToCar(m_transform.position, 3.5f);
        
        if (nearestStayCarTrans)
        {
            GTAUIManager.inst.IsCarEnterBtnActive = true;

        }
        else
        {
            Transform nearestRCCCarTrans = RCC_CarControllerV3.CompareDistanceToCar(m_transform.position, 3.5f);
            if(nearestRCCCarTrans)
            {
                if (nearestRCCCarTrans.GetComponentInParent<Rigidbody>().velocity.magnitude < 1 &&
                    !nearestRCCCarTrans.GetComponentInParent<Quest.Racing.CarRacing>())
                {
                    GTAUIManager.inst.IsCarEnterBtnActive = true;
                }
                else
                {
                    GTAUIManager.inst.IsCarEnterBtnActive = false;
                }

                
            }
            else
            {
                GTAUIManager.inst.IsCarEnterBtnActive = false;
            }
        }

        
    }

    // Pick up objects
    void FindPickableObject()
    {
        if(GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>() != null &&
            GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().CanPickUpObjects)
        {
            Transform nearestPickableObjectTrans = PickableObject.CompareDistanceToPickableObjects(m_transform.position, 3.5f);
            if (nearestPickableObjectTrans)
            {
                // An object moving at speed 1 or more falls through to the reset below, as does
                // every other failed check.
                if (nearestPickableObjectTrans.GetComponentInParent<Rigidbody>().velocity.magnitude < 1)
                {
                    GTAUIManager.inst.IsPickUpObjectBtnActive = true;
                    return;
                }

            }
        }


        GTAUIManager.inst.IsPickUpObjectBtnActive = false;

    }
}
