/*
 * Moves a player shot along +z at shotSpeed. It is destroyed after lifeTime seconds, when it
 * touches an Enemy-tagged trigger, or when it leaves the BattleField trigger.
 */
using UnityEngine;

public class PlayerShot : MonoBehaviour
{
    public float shotSpeed = 10;
    public float lifeTime = 5.0f;

    private Rigidbody m_Rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        Destroy(this.gameObject, lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 velocity = new Vector3(0, 0, shotSpeed);
        m_Rigidbody.velocity = velocity;
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    void OnCollisionExit(Collision collision)
    {
    }

    void OnTriggerEnter(Collider collider)
    {
        // Enemy destroys itself on the PlayerShot tag, so a hit removes both objects.
        if(collider.CompareTag("Enemy"))
        {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if(collider.CompareTag("BattleField"))
        {
            Destroy(this.gameObject);
        }
    }
}
