using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    private Confirm_Cancel confirm_Cancel;

    // Start is called before the first frame update
    void Start()
    {
        confirm_Cancel = GetComponent<Confirm_Cancel>();
    }

    // Update is called once per frame
    void Update()
    {
        // 射撃でGame Sceneへ
        if(Input.GetButtonDown("Fire3")){
            // The coroutine is started by name, so the string must match the method name exactly.
            StartCoroutine("LoadScene");
        }
    }

    private IEnumerator LoadScene(){
        // Audioで1秒停止
        confirm_Cancel.PlaySFX();
        // The one-second wait lets the confirm sound play before the scene change.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("GameScene");
    }
}
