using UnityEngine;

public class flash : MonoBehaviour {

    private float start_time = -200f;
    private float duration = 2f;
    private float flash_rate = 10f;
    public void Play(float time)
    {
        start_time = Time.time;
        duration = time;
    }
    void Stop()
    {
        start_time = -200f;
        MeshRenderer[] mr = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer m in mr)
            m.enabled = true;
    }
	// Use this for initialization
	void Start () {
		
	}

    void FixedUpdate()
    {
        // Flashing only runs for duration seconds after Play; the initial start_time of -200 keeps
        // it idle until then. When the time runs out, Stop shows the renderers again.
        if (Time.time - start_time < duration)
        {
            // Toggles visibility flash_rate times a second, for example hidden for 0.05 s and
            // shown for 0.05 s at rate 10.
            if (Time.time*flash_rate%1 > .5f)
            {
                MeshRenderer[] mr = GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer m in mr)
                    m.enabled = false;
            }
            else
            {
                MeshRenderer[] mr = GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer m in mr)
                    m.enabled = true;
            }
        }
        else if (start_time > -200f)
        {
            Stop();
        }
    }
}
