/*
 * Lets the user step through particle prefabs with the arrow keys and spawn the selected one with
 * a left click where the mouse ray hits. The selected prefab's name is written to a GUIText every
 * frame. Only the latest spawned instance is remembered.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIを表示するスクリプト
/// </summary>
public class SampleSceneUI : MonoBehaviour
{
    //シーンにあるUIのテキストを取得
    public GUIText prefabName;

    //プレハブを配列で管理する
    public GameObject[] particlePrefab;

    //プレハブの配列の値にアクセスするための番号
    public int particleNum;

    /// <summary>
    /// Holds the most recent instance, which is the only one that switching destroys.
    /// </summary>
    private GameObject effectPrefab;

    void Start()
    {

    }

    private void Update()
    {
        //左クリックした時の処理
        if (Input.GetMouseButtonDown(0) == true)
        {
            //Rayにマウスカーソルの位置からRayを飛ばす
            if (particleNum < 14)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The ray reaches 1000 units; a click that hits no collider spawns nothing.
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    // Indices below 14 spawn 2.1 units above the hit point, while the rest spawn
                    // 0.1 above it.
                    effectPrefab = Instantiate(particlePrefab[particleNum], new Vector3(hit.point.x, hit.point.y + 2.1f, hit.point.z), Quaternion.Euler(0, 0, 0));
                }
            }
            else if (particleNum >= 14)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    effectPrefab = Instantiate(particlePrefab[particleNum], new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z), Quaternion.Euler(0, 0, 0));
                }
            }
        }

        //左矢印キーを押したらパーティクルを切り替える
        if (Input.GetKeyDown(KeyCode.LeftArrow) == true)
        {
            // Earlier spawns are no longer referenced, so they stay in the scene.
            Destroy(effectPrefab);
            particleNum--;

            // Stepping left from 0 wraps to the last index; for example, with 16 prefabs, -1
            // becomes 15.
            if (0 > particleNum)
            {
                particleNum = particlePrefab.Length - 1;
            }
        }

        //右矢印キーを押したらパーティクルを切り替える
        if (Input.GetKeyDown(KeyCode.RightArrow) == true)
        {
            Destroy(effectPrefab);
            particleNum++;

            // Stepping past the last index wraps back to 0.
            if (particleNum > particlePrefab.Length - 1)
            {
                particleNum = 0;
            }
        }

        //生成するプレハブの名前を変更する
        prefabName.text = particlePrefab[particleNum].name;
    }
}
