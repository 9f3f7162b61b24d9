/*
 * Drives one enemy. Every stateTime seconds it picks one of five moves at random and applies it as
 * Rigidbody velocity each frame. It fires a shot on about one frame in a hundred. It removes
 * itself when a player shot hits it or when it leaves the battle field trigger. Score and
 * explosion sound go through the GameSceneManager found at Start.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float enemySpeed = 5.0f;
    public float stateTime = 1.0f;
    public GameObject shotGameObject;
    public GameObject explosion;

    private System.Random random = new System.Random();

    private GameSceneManager gameSceneManager;
    private Rigidbody m_Rigidbody;

    private float stateCurrent = 0.0f;
    private float xSpeed = 0.0f;
    private float zSpeed = 0.0f;


    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        gameSceneManager = (GameSceneManager)FindObjectOfType(typeof(GameSceneManager));
        // Until the first state change the enemy moves toward negative z.
        zSpeed = -enemySpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // State更新
        stateCurrent += Time.deltaTime;
        if(stateCurrent > stateTime)
        {
            // The timer restarts at zero, so any time past stateTime is dropped. Clearing both
            // speeds first makes case 0 mean standing still.
            stateCurrent = 0.0f;
            xSpeed = 0.0f;
            zSpeed = 0.0f;

            // Next(0, 5) returns 0 to 4, so each of the five cases has an equal chance and default
            // is never reached.
            switch(random.Next(0, 5))
            {
                case 0:
                {
                    // 何もしない
                    break;
                }
                case 1:
                {
                    // 前進
                    zSpeed = enemySpeed;
                    break;
                }
                case 2:
                {
                    // 右移動
                    xSpeed = enemySpeed;
                    break;
                }
                case 3:
                {
                    // 後退
                    zSpeed = -enemySpeed;
                    break;
                }
                case 4:
                {
                    // 左移動
                    xSpeed = -enemySpeed;
                    break;
                }
                default:
                {
                    // 何もしない
                    break;
                }
            }
        }

        // Rigidbodyを更新
        Vector3 velocity = new Vector3(xSpeed, 0, zSpeed);
        m_Rigidbody.velocity = velocity;
        
        // ランダムでShotを作る
        if(random.Next(0, 100) == 0)
        {
            Quaternion shotRotation = this.gameObject.transform.rotation;
            // The 1-in-100 roll is made once per frame, so shots come more often at higher frame
            // rates; each one spawns at the enemy's position and rotation.
            Instantiate(shotGameObject, m_Rigidbody.position, shotRotation);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if(collider.CompareTag("PlayerShot"))
        {
            // スコアを更新
            gameSceneManager.AddScore();
            // explosion
            Quaternion explosionRotation = this.gameObject.transform.rotation;
            // The score is added and the explosion is spawned and played before Destroy, which
            // takes effect at the end of the frame.
            Instantiate(explosion, m_Rigidbody.position, explosionRotation);
            gameSceneManager.PlayExplosion();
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
