/*
 * Plays the box-opening effects. Start records the instance as current and finds the "BGM" audio
 * source. The gold and normal methods play the clip at full volume when effect volume is above
 * zero and turn on the matching particle object held by CBoxPos.current. ExitAni lowers the volume
 * to 0.5, hides both stars, makes both keys transparent and forwards to CLucky_Pannel if one
 * exists. These methods read CBoxPos.current, so its Start must already have run.
 */
using UnityEngine;
public class CBox : MonoBehaviour {

	public AudioClip m_Audio;

	AudioSource BGM;

	public static CBox current=null;

	void Start (){

		current = this;	
		
		BGM = GameObject.Find("BGM").gameObject.GetComponent<AudioSource>();

	}

	public void Particle_Ani_Gold(){
        if(BGM != null)
        {
            if (BP2NetUser.Instance.volumeEffect > 0)
            {
                BGM.volume = 1f;
                BGM.PlayOneShot(m_Audio);
            }            
        }
		CBoxPos.current.Gold_Particle.SetActive(true);
	}

	public void Particle_Ani_Normal()
	{
        if (BGM != null)
        {
            if(BP2NetUser.Instance.volumeEffect > 0)
            {
                BGM.volume = 1f;
                BGM.PlayOneShot(m_Audio);
            }
        }
		CBoxPos.current.Silver_Particle.SetActive(true);
	}

	public void ExitAni(){
        if (BGM != null)
        {
            if (BP2NetUser.Instance.volumeEffect > 0)
                BGM.volume = 0.5f;
        }
		CBoxPos.current.GoldStar.SetActive(false);
		CBoxPos.current.SilverStar.SetActive(false);
		// Alpha 0 makes the keys invisible. Because sharedMaterial is used, the change reaches
		// every renderer sharing those materials.
		CBoxPos.current.GoldKey.sharedMaterial.color = new Vector4(1,1,1,0);
		CBoxPos.current.SilverKey.sharedMaterial.color = new Vector4(1,1,1,0);
		
		if(CLucky_Pannel.current != null)
		{
			CLucky_Pannel.current.ExitAni();
		}
	}
	

}
