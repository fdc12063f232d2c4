/*
 * Launches a physics projectile and damages enemies it passes through. Start sets its velocity,
 * makes its collider a trigger and spawns an optional effect; trigger entry then hits any
 * Enemy-tagged collider that has an IDamagable component.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody))][RequireComponent(typeof(Collider))]
public class Projectile : MonoBehaviour {
    public DIRECTION direction;
    public float speed=10;
    public bool destroyOnHit;
    public GameObject EffectOnSpawn;
    public DamageObject damage;
    public float ySpeed;
    // Use this for initialization
    void Start () {
        // The enum's integer value multiplies speed, so it sets the horizontal sign and scale.
        GetComponent<Rigidbody>().velocity=new Vector2((int)direction*speed,ySpeed);
        // As a trigger, it fires OnTriggerEnter instead of bouncing off targets.
        GetComponent<Collider>().isTrigger=true;
        if(EffectOnSpawn){
            var effect=Instantiate(EffectOnSpawn);
            effect.transform.position=transform.position;
        }
    }

    void OnTriggerEnter(Collider coll) {
        if(coll.CompareTag("Enemy")){
            var damagable=coll.GetComponent(typeof(IDamagable<DamageObject>)) as IDamagable<DamageObject>;
            if(damagable!=null){
                damagable.Hit(damage);
                // The projectile is destroyed only after an actual hit, so enemies without
                // IDamagable never consume it.
                if(destroyOnHit){
                    Destroy(gameObject);
                }
            }                     
        }    
    }
    public void SetDamage(DamageObject d){
        damage=d;
    }
}
