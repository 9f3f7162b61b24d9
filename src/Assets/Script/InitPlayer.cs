/*
 * Shows a light-blue tinted object that moves along +z at playerSpeed. After stateTime seconds it
 * spawns playerObject at its current position and rotation, then destroys itself.
 */
using UnityEngine;

public class InitPlayer : MonoBehaviour
{
    public float playerSpeed = 5.0f;
    public float stateTime = 1.0f;
    public GameObject playerObject;

    private float currentTime = 0.0f;

    private Rigidbody m_Rigidbody;

    private Material material;
    private Color color;


    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        material = this.GetComponent<Renderer>().material;
        color = material.color;
        material.color = new Color(0.5f, 0.5f, 1.0f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Playerの初期位置からの移動
        {
            Vector3 velocity = new Vector3(0, 0, playerSpeed);
            m_Rigidbody.velocity = velocity;
        }

        // 一定時間後にPlayerへ切り替え
        {
            currentTime += Time.deltaTime;
            // The timer is never reset because this object is destroyed in the same frame that it
            // spawns the player.
            if(currentTime > stateTime)
            {
                Quaternion playerRotation = this.gameObject.transform.rotation;
                Instantiate(playerObject, m_Rigidbody.position, playerRotation);
                Destroy(this.gameObject);
            }
        }
    }
}
