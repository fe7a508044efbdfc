/*
 * A mine that, once Activate arms it, grows its spikes and collider to unit scale, then explodes
 * on hitting anything outside the "Actor" layer. The blast spawns an effect, plays a sound and
 * runs HitObjects, which damages and pushes the ship, sets off nearby mines, gas chambers and
 * lasers with staggered delays, breaks glass and platforms, and pushes other rigidbodies.
 * HitObjects also decides canDestroy: the mine is then destroyed, or else hidden and rebuilt two
 * seconds later by ResetMine.
 */
using UnityEngine;

public class MineNew : MonoBehaviour
{
    public GameObject p_explosion;
    public GameObject objectToDestroy;
    /// <summary>
    /// Set by Activate and cleared by ResetMine; while true the spikes grow and collisions can set
    /// off the blast.
    /// </summary>
    [HideInInspector] public bool isOn;

    /// <summary>
    /// Used both for the query that finds targets and as the falloff radius of every explosion
    /// force.
    /// </summary>
    public float radius = 10;
    GameObject spikesObject;
    GameObject colliderObject;

    GameObject textObject;
    TextMesh textMesh;

    int currentTime;
    Vector3 startingPosition, spikesStartingScale, colliderStartingScale;
    Vector3 newPosition;
    /// <summary>
    /// Read by invExplode right after HitObjects sets it; nothing here clears it, so once true
    /// every later blast destroys the mine.
    /// </summary>
    bool canDestroy;

    void Start()
    {
        spikesObject = transform.Find("spikes").gameObject;
        colliderObject = transform.Find("mine_collider").gameObject;

        startingPosition = transform.position;
        spikesStartingScale = spikesObject.transform.localScale;
        colliderStartingScale = colliderObject.transform.localScale;
    }

    /// <summary>
    /// Disarms the mine, returns spikes and collider to their first scale and stops its motion, at
    /// its start unless the lander is within 3 units.
    /// </summary>
    void ResetMine()
    {
        isOn = false;
        newPosition = startingPosition;

        Collider[] colliders = Physics.OverlapSphere(startingPosition, 3);
        if(colliders.Length>0)
        {
            for(int i =0; i<colliders.Length; i++)
            {
                if(colliders[i].name == "lander_collider")
                {
                    // Steps 4 units away from the lander, e.g. start x 10 with the lander at x 8
                    // gives x 14.
                    newPosition.x += (colliders[i].transform.position.x < startingPosition.x) ? 4 : -4;
                    break;
                }
            }
        }

        transform.position = newPosition;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        spikesObject.transform.localScale = spikesStartingScale;
        colliderObject.transform.localScale = colliderStartingScale;

        gameObject.SetActive(true);
    }

    public void Activate()
    {
        if (!isOn)
        {
            isOn = true;
        }
    }

    void Update()
    {
        if (isOn)
        {
            // Each frame covers deltaTime*10 of the remaining gap, about a sixth at 60 fps; a
            // frame of 0.1 s or longer snaps straight to one.
            spikesObject.transform.localScale = Vector3.Lerp(spikesObject.transform.localScale, Vector3.one, Time.deltaTime * 10);
            colliderObject.transform.localScale = Vector3.Lerp(colliderObject.transform.localScale, Vector3.one, Time.deltaTime * 10);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (!isOn)
            return;

        if (col.collider.gameObject.layer == LayerMask.NameToLayer("Actor"))
            return;

        // The spikes must have finished growing; Unity's Vector3 comparison tolerates tiny
        // differences, so the easing Lerp does eventually count as done.
        if (spikesObject.transform.localScale != Vector3.one)
            return;

        Explode();
    }

    public void Explode(float after = 0)
    {
        if (!gameObject.activeSelf)
            return;

        // Restarting the invoke means only the latest requested delay counts.
        CancelInvoke("invExplode");
        Invoke("invExplode", after);
    }

    void invExplode()
    {
        if (!gameObject.activeSelf)
            return;

        GameObject explosion = CFX_SpawnSystem.GetNextObject(p_explosion, true);
        explosion.transform.position = transform.position;

        AudioController.Play("explosion");
        HitObjects();

        // Otherwise the mine is hidden and ResetMine brings it back after 2 seconds.
        if (canDestroy)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
            CancelInvoke("ResetMine");
            Invoke("ResetMine", 2);
        }

    }

    void HitObjects()
    {
        // With the ship destroyed the blast touches nothing and leaves canDestroy as it was.
        if (GameManager.manager.shipIsDestroyed)
            return;

        Collider[] arrayObjects = Physics.OverlapSphere(transform.position, radius);

        // Each kind has its own stagger: mines fire at 0.2, 0.4, 0.6 s, gas chambers at 0.2, 0.7,
        // 1.2 s, lasers at 0.2, 0.4 s.
        float timeToWait_mines = 0.2f;
        float timeToWait_GasChamber = 0.2f;
        float timeToWait_Laser = 0.2f;

        foreach (Collider c in arrayObjects)
        {
            switch (c.name)
            {
                case "InvicibleShield":
                case "CollectableStar":
                case "CollectableMolecule":
                case "CollectableLaika":
                case "FuelCanister":                
                    break;
                case "mine_collider":
                    MineNew otherMine = c.gameObject.transform.parent.GetComponent<MineNew>();
                    // Skips this mine's own collider, which the overlap also returns.
                    MineNew thisMine = GetComponent<MineNew>();

                    if (otherMine != thisMine)
                    {
                        otherMine.Explode(timeToWait_mines);
                        timeToWait_mines += 0.2f;
                    }
                    break;
                case "lander_collider":
                    // Damage goes to the ship held by GameManager, not the hit object, followed by
                    // an impulse of 400.
                    SpaceshipCollision coll = GameManager.manager.ship.GetComponent<SpaceshipCollision>();
                    coll.DoDamage(20f, coll.transform.position);

                    coll.gameObject.GetComponent<Rigidbody>().AddExplosionForce(400, transform.position, radius, 0.9f, ForceMode.Impulse);

                    break;
                case "unbroken_glass":
                    c.gameObject.GetComponent<GlassPlatform>().breakGlass();

                    // The area is queried again after the break call, and only rigidbody colliders
                    // named broken_piece are pushed.
                    Collider[] arrayBrokenGlass = Physics.OverlapSphere(transform.position, radius);
                    foreach (Collider brokenGlass in arrayBrokenGlass)
                    {
                        if (brokenGlass.GetComponent<Rigidbody>() != null && brokenGlass.name == "broken_piece")
                        {
                            brokenGlass.GetComponent<Rigidbody>().AddExplosionForce(90, transform.position, radius, 0.9f, ForceMode.Impulse);
                        }
                    }
                    break;

                case "unbroken_platform":
                    c.gameObject.GetComponent<BreakablePlatform>().breakPlatform();

                    Collider[] arrayBrokenPlatform = Physics.OverlapSphere(transform.position, radius);
                    foreach (Collider brokenPlatform in arrayBrokenPlatform)
                    {
                        if (brokenPlatform.GetComponent<Rigidbody>() != null && brokenPlatform.name == "breakable_broken_piece")
                        {
                            brokenPlatform.GetComponent<Rigidbody>().AddExplosionForce(70, transform.position, radius, 0.9f, ForceMode.Impulse);
                        }
                    }


                    // Hitting the guarded object lets the mine be destroyed; platforms and lasers
                    // compare their parent, gas chambers their own object.
                    if (objectToDestroy == c.transform.parent.gameObject)
                    {
                        canDestroy = true;
                    }
                    break;

                case "GasChambers":
                    GasChamber gc = c.GetComponent<GasChamber>();
                    gc.Explode(timeToWait_GasChamber);
                    timeToWait_GasChamber += 0.5f;

                    if (objectToDestroy == c.gameObject)
                    {
                        canDestroy = true;
                    }
                    break;

                case "laser_base":
                    LaserCannon lcc = (c.transform.parent).GetComponent<LaserCannon>();
                    lcc.explode(timeToWait_Laser);
                    timeToWait_Laser += 0.2f;

                    if (objectToDestroy == (c.transform.parent).gameObject)
                    {
                        canDestroy = true;
                    }
                    break;
                default:
                    if (c.GetComponent<Rigidbody>() != null)
                    {
                        c.GetComponent<Rigidbody>().AddExplosionForce(100, transform.position, radius, 0.9f, ForceMode.Impulse);
                    }
                    break;
            }
        }

        // Also destroyable with nothing to guard, or when the guarded object shows an active
        // broken_pieces child.
        if (objectToDestroy == null || (objectToDestroy.transform.Find("broken_pieces") && objectToDestroy.transform.Find("broken_pieces").gameObject.activeSelf))
        {
            canDestroy = true;
        }
    }
}
