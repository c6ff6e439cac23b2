using UnityEngine;

public class Explosion : MonoBehaviour {
  public GameObject explosion;
  public Transform expPos;
  public float radius = 50000f;
  public float power =1000;
    
public void Explode(){

    Instantiate (explosion, expPos.position, expPos.rotation);

    // The force and search radius are centred on this object, not on expPos.
    Vector3 explosionPos = transform.position;
    Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
    foreach ( Collider hit in colliders){
      if (hit.gameObject.tag == "Enemy") {
        hit.rigidbody.AddExplosionForce (power, explosionPos, radius);
        // Each enemy in the radius pays 10 coins once: it loses its tag, so a second explosion
        // within the 2 s before Destroy, or another of its colliders, pays nothing.
        PlayerStats.GiveCoin.coins+=10;
        Destroy (hit.gameObject, 2);
        hit.gameObject.tag = "Untagged";
      }
    }
}
}
