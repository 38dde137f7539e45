/*
 * Holds an explosion effect made of child sprite animators, each with its own delay, movement
 * type, direction and speed. SetData rebuilds the CExplosion list from the children sorted by name
 * and keeps the settings already stored for the same animator. At Start every child is hidden,
 * then shown and played after its delay, and destroyed when its animation completes; the group
 * destroys itself after the last one.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Settings for one explosion sprite; the DIRECTION type makes it drift through CExplosionFade.
/// </summary>
[Serializable]
public class CExplosion
{
    public tk2dSpriteAnimator Explosion;
    public float    Delay;
    public ExplosionType    Type;
    public Vector2  Direction;
    public float    Speed;

    //선택할 수 있는 타입은 뒤로 밀려나거나 앞으로 나오거나, 폭발 할때 멈추거나, 직진으로만 나아간다.
    public enum ExplosionType
    {
        NONE,
        FORWARD,
        COLLISION,
        DIRECTION,
    }
}

/// <summary>
/// Orders animators by name with string.CompareTo, so the list that SetData builds follows child
/// names.
/// </summary>
public class SortItem : IComparer
{   
    int IComparer.Compare(object a, object b)
    {
        tk2dSpriteAnimator c = (tk2dSpriteAnimator)a;
        tk2dSpriteAnimator d = (tk2dSpriteAnimator)b;

        if (c.name.CompareTo(d.name) > 0)
            return 1;
        else if (c.name.CompareTo(d.name) < 0)
            return -1;
        else
            return 0;
    }
}

[Serializable]
public class CExplosionGroup : MonoBehaviour
{
    public CExplosion[] ExplosionList;

    private int m_nDestroy = 0;
	
	public void SetData ()
    {
        tk2dSpriteAnimator[] arrExplosion = GetComponentsInChildren<tk2dSpriteAnimator>();

        // 스파이트를 이름에 따라 소팅 시켜 이벤트 순서를 제어 한다..
        Array.Sort(arrExplosion, new SortItem());
        
        var explosionList = new CExplosion[arrExplosion.Length];

        for(int i = 0; i < explosionList.Length; i++)
        {
            explosionList[i]            = new CExplosion();
            explosionList[i].Explosion  = arrExplosion[i];
            // Entries are matched by reference against the current list, so re-sorted children
            // keep their settings. New children get delay 0, type NONE, and zero direction and
            // speed.
            var explosion = FindExplosion(arrExplosion[i]);
                
            if(explosion != null)
            {
                explosionList[i].Delay = explosion.Delay;
                explosionList[i].Type  = explosion.Type;
                explosionList[i].Direction = explosion.Direction;
                explosionList[i].Speed = explosion.Speed;
            }
            else
            {
                explosionList[i].Delay = 0;
                explosionList[i].Type = CExplosion.ExplosionType.NONE;
            }
        }

        ExplosionList =  explosionList;
    }

    /// <summary>
    /// Puts each listed sprite's renderer on the Explosion sorting layer.
    /// </summary>
    public void SetSpriteLayer()
    {
        if(ExplosionList != null)
        {
            for(int i = 0; i < ExplosionList.Length; i++)
            {
                 ExplosionList[i].Explosion.GetComponent<Renderer>().sortingLayerName = "Explosion";
            }
        }
    }

    CExplosion FindExplosion(tk2dSpriteAnimator ani)
    {
        if (ExplosionList != null)
        {
            for (int i = 0; i < ExplosionList.Length; i++)
            {
                if (ExplosionList[i].Explosion == ani)
                {
                    return ExplosionList[i];
                }
            }

            return null;
        }

        return null;
    }

	// Use this for initialization
	void Start () 
    {
        // Counts down to zero as animations complete. Hiding each child first keeps it invisible
        // during its delay.
        m_nDestroy = ExplosionList.Length;
        
        for (int i = 0; i < ExplosionList.Length; i++)
        {
            ExplosionList[i].Explosion.gameObject.SetActive(false);
            StartCoroutine(Explosion(ExplosionList[i]));
        }
	}

    IEnumerator Explosion(CExplosion explosion)
    {
        yield return new WaitForSeconds(explosion.Delay);

        explosion.Explosion.gameObject.SetActive(true);
        explosion.Explosion.transform.parent = transform;
        explosion.Explosion.Play();
        
        // Each child is destroyed when its own animation completes, so the group outlives its
        // longest delay plus its animation.
        explosion.Explosion.AnimationCompleted = (a, b) =>
        {
            Destroy(explosion.Explosion.gameObject);
            DestroyExplosion();
        };

        if (explosion.Type == CExplosion.ExplosionType.DIRECTION)
        {
           // This moves explosion.Explosion itself, the child of this group, not a copy.
           explosion.Explosion.gameObject.GetComponent<CExplosionFade>().MoveDirection(explosion);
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
