/*
 * Controls the player ship. Axis input becomes Rigidbody velocity, each Fire3 press fires a shot,
 * and LateUpdate clamps the position to the battle field. Each new ship starts invincible and
 * tinted light blue, then gets its original color back after inbincibleTime seconds. An enemy shot
 * that hits while it is vulnerable costs a life through GameSceneManager, spawns an explosion and
 * the respawn object, and destroys this ship.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float playerSpeed = 5.0f;
    public float battleFiledWidth = 20.0f;
    public float battleFiledHeight = 20.0f;
    public GameObject shotGameObject;
    public GameObject explosion;
    public GameObject initPlayerObject;

    private bool isInvincible = true;
    public float inbincibleTime = 1.0f;
    private float currentTime = 0.0f;

    private GameSceneManager gameSceneManager;

    private Rigidbody m_Rigidbody;

    private Material material;
    private Color color;


    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        gameSceneManager = (GameSceneManager)FindObjectOfType(typeof(GameSceneManager));
        material = this.GetComponent<Renderer>().material;
        color = material.color;
        material.color = new Color(0.5f, 0.5f, 1.0f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Inputを更新
        float horizontalInput = Input.GetAxisRaw("Horizontal");
        float verticalInput = Input.GetAxisRaw("Vertical");
        bool fire3 = Input.GetButtonDown("Fire3");

        // GetAxisRaw gives unsmoothed values from -1 to 1, so full input on both axes moves at
        // playerSpeed along each axis at once.
        Vector3 velocity = new Vector3(playerSpeed * horizontalInput, 0, playerSpeed * verticalInput);
        m_Rigidbody.velocity = velocity;

        // 発射処理
        if(fire3)
        {
            Quaternion shotRotation = this.gameObject.transform.rotation;
            Instantiate(shotGameObject, m_Rigidbody.position, shotRotation);
        }

        // 被弾後の無敵
        if(isInvincible)
        {
            currentTime += Time.deltaTime;
            // Clearing the flag also stops this timer. Invincibility returns only with a new
            // instance, because each one starts with isInvincible true.
            if(currentTime > inbincibleTime)
            {
                material.color = color;
                isInvincible = false;
            }
        }
    }

    void LateUpdate()
    {
        // フィールド外に行った時は戻す
        float x = m_Rigidbody.position.x;
        float z = m_Rigidbody.position.z;
        // With the default 20 by 20 field, x and z are held within -10 to 10, and y is forced to
        // 0.
        if(x > battleFiledWidth/2)
        {
            x = battleFiledWidth/2;
        }
        if(x < -battleFiledWidth/2)
        {
            x = -battleFiledWidth/2;
        }
        if(z > battleFiledHeight/2)
        {
            z = battleFiledHeight/2;
        }
        if(z < -battleFiledHeight/2)
        {
            z = -battleFiledHeight/2;
        }
        m_Rigidbody.position = new Vector3(x, 0, z);
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    void OnCollisionExit(Collision collision)
    {
    }

    void OnTriggerEnter(Collider collider)
    {
        // Hits during invincibility are ignored entirely, so they cost no life and spawn nothing.
        if(collider.CompareTag("EnemyShot") && !isInvincible)
        {
            // ライフを更新
            gameSceneManager.SubLife();
            // explosion
            Quaternion explosionRotation = this.gameObject.transform.rotation;
            Instantiate(explosion, m_Rigidbody.position, explosionRotation);
            // The respawn object uses its prefab's own position and rotation, not the ship's.
            Instantiate(initPlayerObject);
            Destroy(this.gameObject);
        }
    }
}
