using UnityEngine;

public class EnemyShot : MonoBehaviour
{
    public float shotSpeed = 7.0f;
    public float lifeTime = 5.0f;

    private Rigidbody m_Rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // The shot is removed after lifeTime seconds even if it never leaves the BattleField.
        Destroy(this.gameObject, lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        // It always moves toward -z, whatever its rotation.
        Vector3 velocity = new Vector3(0, 0, -shotSpeed);
        m_Rigidbody.velocity = velocity;
    }

    void OnTriggerEnter(Collider collider)
    {
    }

    void OnTriggerExit(Collider collider)
    {
        if(collider.CompareTag("BattleField"))
        {
            Destroy(this.gameObject);
        }
    }
}
