/*
 * Caches the component's own transform in Awake; myTransform returns null until Awake has run.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private Transform mytransform;

    public Transform myTransform
    {
        get { return mytransform; }
    }
    
    void Awake()
    {
        mytransform = transform;
    }

   
    void Start()
    {
       
    }


}
