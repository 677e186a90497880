using UnityEngine;

public class WarpLineOrangeFlash: MonoBehaviour
{
    //パーティクル用色用変数
    ParticleSystem ps;

    // Start is called before the first frame update
    void Start()
    {
        //パーティクル取得
        ps = this.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        float alpha = Mathf.PingPong(Time.time * 200, 100);
        ps.startColor = new Color32(255, 162, 0, (byte)alpha);

    }


}
