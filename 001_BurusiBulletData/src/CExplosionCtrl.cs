/*
 * Plays a copy of each explosion in ExplosionList, which SetData takes from TargetGroup, after
 * that explosion's own delay, and scatters pooled fragments at random. The object destroys itself
 * once every copy has finished its animation.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CExplosionCtrl : MonoBehaviour
{
    public CExplosionGroup TargetGroup;
    public CExplosion[] ExplosionList;

    /// <summary>
    /// Copies still playing; each completion decrements it, and the object is destroyed at zero.
    /// </summary>
    private int m_nDestroy = 0;

    private Vector3 m_vecExplosionPos;
	
	public void ResetData()
    {
        
    }

    public void SetData()
    {
        ExplosionList = TargetGroup.ExplosionList;
        gameObject.name = TargetGroup.name;
    }

	// Use this for initialization
    void Start () 
    {
        m_nDestroy = ExplosionList.Length;
        
        for (int i = 0; i < ExplosionList.Length; i++)
        {
            StartCoroutine(Explosion(ExplosionList[i]));
            // 이펙트가 붙는 효과를 랜덤으로 보낸다.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                // Reached on about half the entries, since Random.Range(0, 2) returns 0 or 1; the
                // null check skips the fragment when Pop returns null.
                CFragment objFragment = (CFragment)CGameSystem.Instance.m_FragmentManager.m_ObjectPool.Pop();
                if (objFragment != null)
                {
                    m_vecExplosionPos = UnityEngine.Random.insideUnitCircle * 0.3f;
                    
                    objFragment.m_Transform.position = transform.position + m_vecExplosionPos;
                    // Set before activation because CFragment.OnEnable reads m_vecDir to push the
                    // piece outward from the centre.
                    objFragment.m_vecDir             = m_vecExplosionPos;
                    objFragment.m_This.SetActive(true);
                }
            }
        }
	}

    IEnumerator Explosion(CExplosion explosion)
    {
        yield return new WaitForSeconds(explosion.Delay);

        // The copy sits at the prefab's own position offset by this object's position and is then
        // parented here.
        tk2dSpriteAnimator explosionObject = (tk2dSpriteAnimator) Instantiate(explosion.Explosion, explosion.Explosion.transform.position + transform.position, explosion.Explosion.transform.rotation);
        explosionObject.gameObject.SetActive(true);
        explosionObject.transform.parent = transform;
        explosionObject.Play();
        explosionObject.AnimationCompleted = (a, b) =>
        {
            Destroy(explosionObject.gameObject);
            DestroyExplosion();
        };

        if (explosion.Type == CExplosion.ExplosionType.DIRECTION)
        {
            explosionObject.GetComponent<CExplosionFade>().MoveDirection(explosion, explosionObject.gameObject);
        }
    }

    void DestroyExplosion()
    {
        m_nDestroy--;
        if (m_nDestroy <= 0)
        {
            Destroy(gameObject);
        }
    }
}
