/*
 * Base for pooled projectiles, which caches its transform, collider and sprite on Awake. Setup
 * stores damage, and subclasses override FixedUpdate, OnTriggerEnter2D and Setup to add movement
 * and hits. FlareExplode ends a projectile through the pool.
 */
using UnityEngine;

public class Flare : MonoBehaviour {

    // variables
    protected Transform mytransform;
    public BoxCollider2D boxCollider;
    protected SpriteRenderer spr;
    public float damage;
    protected Vector3 direction;
    [SerializeField] protected string flareExplodeName = "BulletExplode";
	public bool inPool;

    // properties
    public Transform myTransform
    {
        get
        {
            return mytransform;
        }
    }

    // runtime methods...
    protected virtual void Awake()
    {
        mytransform = transform;
        boxCollider = GetComponent<BoxCollider2D>();
        spr = GetComponent<SpriteRenderer>();
    }
    protected virtual void FixedUpdate()
    {
    }

    // public virtual methods, usually called by other scripts
    public virtual void Setup(float damage, params object[] pars)
    {
        // Subclasses call this first, then read their own entries from pars.
        this.damage = damage;
    }
    public virtual void FlareExplode()
    {
        // Spawns the named explosion at the current position and hands it straight back to the
        // pool, then returns this projectile.
        Pooling.Instance.ReturnFlareExplode(Pooling.Instance.SpawnFlareExplode(flareExplodeName, myTransform.position));
        Pooling.Instance.ReturnFlare(this);
    }

    // CollisionDetection
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
