using UnityEngine;

public class CRokiShotRotation : MonoBehaviour {
	public Transform            m_TargetTransform           = null;
	private int                 m_nCheckFrame               = 0;

	// Use this for initialization
	private void Start () {

	}
	
	// Update is called once per frame
	private void Update () {

        // A zero delta time means the game is paused, so the emitter keeps its angle and the
        // counter does not advance.
        if (Time.deltaTime == 0.0f)
            return;

        // The angle changes on frames 0, 5, 10 and so on, taking one of 360 entries from the Euler
        // table.
        if(m_nCheckFrame%5 == 0)
            m_TargetTransform.rotation = CUtil.m_EulerTable[Random.Range(0, 360)];

        m_nCheckFrame = ++m_nCheckFrame % 5;
	}
}
