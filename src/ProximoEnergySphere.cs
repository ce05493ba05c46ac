/*
 * Fires an energy sphere that travels until it meets an enemy or has gone 5 units up, then
 * detonates once. The blast damages enemies and removes enemy bullets within a radius. At evolve
 * level 3 a second, smaller blast also goes off around the ship, and a line briefly links the two.
 * Setup must run first, since it supplies direction, speed, radius, level and ship through pars.
 */
using UnityEngine;

public class ProximoEnergySphere : Flare
{
    [SerializeField] private LayerMask enemyMask;
    [SerializeField] private LayerMask enemyBulletMask;
    [SerializeField] private LineRenderer linkLine;
    [SerializeField] private ParticleSystem effect1;
    [SerializeField] private ParticleSystem effect2;
    [SerializeField] private ParticleSystem glow;
    private bool hitable;
    private bool moving;
    private float aoe;
    private int evolve;
    float maxDistance = 5f;
    private float maxY = 5f;

    float speed = 8f;
    private ShipProximo shipProximo;
    private void OnEnable()
    {
        // Hides any link left from the last use, since DisableLink may not have run before
        // pooling.
        linkLine.enabled = false;
    }
    protected override void FixedUpdate()
    {
        if (moving)
        {
            Vector3 targetPos = myTransform.position;
            targetPos += direction * speed * Time.fixedDeltaTime;
            myTransform.position = targetPos;
            // Detonates once it rises maxDistance above its spawn height: spawned at y = 1, it
            // triggers at y ≥ 6.
            if (targetPos.y >= maxY)
            {
                Trigger();
            }
        }
    }
    public override void Setup(float damage, object[] pars)
    {
        base.Setup(damage, pars);
        // Order in pars is direction, speed, blast radius, evolve level, ship.
        direction = (Vector2)pars[0];
        speed = (float)pars[1];
        aoe = (float)pars[2];
        evolve = (int)pars[3];
        shipProximo = (ShipProximo)pars[4];
        moving = true;
        hitable = true;
        glow.Play();
        maxY = myTransform.position.y + maxDistance;
    }
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (hitable)
        {
            if (collision.tag.Equals("Enemy"))
            {
                Trigger();
            }
        }
    }
    protected void Trigger()
    {
        // Clearing both flags makes Trigger run once, by stopping movement checks and further
        // collisions.
        hitable = false;
        moving = false;
        glow.Stop();
        // Level 0 or below plays effect1, and any higher level plays effect2.
        if (evolve < 1)
        {
            effect1.Play();
        }
        else
        {
            effect2.Play();
        }
        InGameSound.Instance.ProximoTurret();
        // Only colliders tagged Enemy among those on enemyMask take damage, each with a hit effect
        // returned to the pool after 2 s.
        Collider2D[] cols = Physics2D.OverlapCircleAll(myTransform.position, aoe, enemyMask.value);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].tag.Equals("Enemy"))
            {
                BaseEnemy enemy = cols[i].GetComponent<BaseEnemy>();
                Pooling.Instance.ReturnObject(flareExplodeName, Pooling.Instance.SpawnObject(flareExplodeName, cols[i].transform.position, true, "Effects/"), 2f);
                enemy.TakeDamage(damage);
            }
        }

        // Enemy bullets inside the same radius are destroyed through HitEnemy.
        cols = Physics2D.OverlapCircleAll(myTransform.position, aoe, enemyBulletMask.value);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].tag.Equals("Bullet"))
            {
                Bullet bullet = cols[i].GetComponent<Bullet>();
                bullet.HitEnemy();
            }
        }
        // Only exactly level 3 adds a fixed 1.5-unit blast centred on the ship, with the same
        // damage and bullet clearing.
        if (evolve.Equals(3))
        {
            shipProximo.PlayFlareEffect();
            float aoe2 = 1.5f;
            cols = Physics2D.OverlapCircleAll(shipProximo.myTransform.position, aoe2, enemyMask.value);
            for (int i = 0; i < cols.Length; i++)
            {
                if (cols[i].tag.Equals("Enemy"))
                {
                    BaseEnemy enemy = cols[i].GetComponent<BaseEnemy>();
                    Pooling.Instance.ReturnObject(flareExplodeName, Pooling.Instance.SpawnObject(flareExplodeName, cols[i].transform.position, true, "Effects/"), 2f);
                    enemy.TakeDamage(damage);
                }
            }
            cols = Physics2D.OverlapCircleAll(shipProximo.myTransform.position, aoe2, enemyBulletMask.value);
            for (int i = 0; i < cols.Length; i++)
            {
                if (cols[i].tag.Equals("Bullet"))
                {
                    Bullet bullet = cols[i].GetComponent<Bullet>();
                    bullet.HitEnemy();
                }
            }
            linkLine.enabled = true;
            linkLine.SetPosition(0, myTransform.position);
            linkLine.SetPosition(1, shipProximo.myTransform.position);
            // The 0.35 s link timer is shorter than the 1.5 s delay passed to ReturnFlare below.
            Invoke("DisableLink", 0.35f);
        }
        // The delay gives the blast effects time to play before the sphere is pooled.
        Pooling.Instance.ReturnFlare(this, 1.5f);
    }
    void DisableLink()
    {
        linkLine.enabled = false;
    }
}
