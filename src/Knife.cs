/*
 * A thrown knife that turns to face along its velocity each frame, damages an Enemy-tagged trigger
 * and disappears, and otherwise sticks where it collides.
 */
using UnityEngine;

public class Knife : MonoBehaviour {

    // Update is called once per frame
    void Update () {
        
        transform.LookAt( transform.position + gameObject.GetComponent<Rigidbody>().velocity );
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Enemy") {
            other.GetComponent<Enemy>().TakeDamage();
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.GetComponent<Rigidbody>()) {
            // It is parented only to bodies with a Rigidbody, so it moves with them.
            transform.SetParent(collision.transform);
        }
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;

        // Destroys only this component, so the knife stays as a frozen prop and stops turning
        // along its velocity.
        Destroy(this);
    }
}
