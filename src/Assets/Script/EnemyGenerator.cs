/*
 * Spawns an enemy copy every stateTime seconds at z = 10, at x = 0, 5 or -5, or skips that turn.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    public float stateTime = 1.0f;
    public GameObject enemy;

    private System.Random random = new System.Random();

    private float stateCurrent = 0.0f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        stateCurrent += Time.deltaTime;

        // stateTime(秒)毎にstateCurrentを初期化
        if (stateCurrent > stateTime)
        {
            stateCurrent = 0.0f;

            // The nullable position marks the skip case, and only a set value reaches Instantiate.
            Vector3? position = null;
            // Of the five equal outcomes, 0 spawns nothing and both 1 and 4 use x = 0. So x = 0
            // comes up two times in five, and x = 5 and x = -5 once each.
            switch(random.Next(0, 5))
            {
                case 1:
                {
                    position = new Vector3(0.0f, 0.0f, 10.0f);
                    break;
                }
                case 2:
                {
                    position = new Vector3(5.0f, 0.0f, 10.0f);
                    break;
                }
                case 3:
                {
                    position = new Vector3(-5.0f, 0.0f, 10.0f);
                    break;
                }
                case 4:
                {
                    position = new Vector3(0.0f, 0.0f, 10.0f);
                    break;
                }
                case 0:
                {
                    break;
                }
            }

            if(position != null)
            {
                Quaternion enemyRotation = this.gameObject.transform.rotation;
                Instantiate(enemy, position.Value, enemyRotation);
            }
        }
    }
}
