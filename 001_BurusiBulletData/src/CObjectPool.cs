using UnityEngine;
using System.Collections;

public class CObjectPool 
{
    public CObject m_ObjectPrefab;

	/// <summary>
	/// 인덱스 스택(제일 상단에 위치한 오브젝트가 가장 먼저 참조된다.)
	/// </summary>
	private ushort[] m_IndexStack;

	/// <summary>
	/// 인덱스 스택의 인덱스 (이 인덱스에 위치한 오브젝트가 참조된다.)
	/// </summary>
	private ushort m_nStackIndex = 0;

	/// <summary>
	/// 오브젝트 풀
	/// </summary>
	private CObject[] m_ObjectPool;

	private Transform m_ParentTransform;
	private bool m_bDestroy = false;
	
	/// <summary>
	/// Instances are created lazily on the first Pop of each slot. bCoroutine is not used here.
	/// </summary>
	public void CreatePool(Transform parentTransform, int nCount, bool bCoroutine = false)
	{
		m_ParentTransform = parentTransform;

		// 인덱스 스택 생성
		m_IndexStack = new ushort[nCount];

		// 오브젝트 풀 생성
		m_ObjectPool = new CObject[m_IndexStack.Length];

		m_bDestroy = false;

		// 스택과 풀 초기화
		for (ushort i = 0; i < m_IndexStack.Length; i++)
        {
			m_IndexStack[i] = i;
		    m_ObjectPool [i] = null;
        }

		m_nStackIndex = 0;
	}

    /// <summary>
    /// Not called here. The pool fills through Pop.
    /// </summary>
    private IEnumerator CreateObject()
    {
        for (ushort i = 0; i < m_IndexStack.Length; i++) 
        {
			m_IndexStack [i] = i;
            m_ObjectPool[i] = GameObject.Instantiate(m_ObjectPrefab.gameObject).GetComponent<CObject>();
            m_ObjectPool[i].Init(this);
            m_ObjectPool[i].m_Transform.parent = m_ParentTransform;
            m_ObjectPool[i].m_This.SetActive(false);
            m_ObjectPool[i].m_nID = i;
            yield return null;
        }
    }

	/// <summary>
	/// 오브젝트 풀의 오브젝트를 오브젝트 스택에 등록한다.
	/// </summary>
	/// <param name='entityObject'>
	/// 반납할 오브젝트
	/// </param>
	public void Push(CObject entityObject)
	{
		if (m_bDestroy)
		{
			return;
		}
		// 꺼내서 사용하는 오브젝트 풀이라고 가정했을 때 사용한 오브젝트를 
		// 인덱스 stack 에 반납하려면 stackpointer를 한칸 내리고
		m_nStackIndex--;
		
		// 해당 index를 stack에 넣는다.
		m_IndexStack[m_nStackIndex] = entityObject.m_nID;
		
		// 반드시 오브젝트를 비활성화할 것.
		entityObject.m_This.SetActive(false);
	}
	
	// 인덱스 스택에서 index를 하나 꺼낸다. 즉 pop이다.
	
	/// <summary>
	/// 반납한 오브젝트 중에 하나를 골라서 반환한다.
	/// </summary>
	public CObject Pop()
	{
	    if (m_IndexStack != null && m_nStackIndex < m_IndexStack.Length)
        {
			int nStackIndex;
			nStackIndex = m_nStackIndex++;
			// Each slot is instantiated the first time it is popped, so later pops reuse it
			// without allocating.
			if (m_ObjectPool[m_IndexStack[nStackIndex]] == null)
			{
				m_ObjectPool[m_IndexStack[nStackIndex]] = GameObject.Instantiate(m_ObjectPrefab.gameObject).GetComponent<CObject>();
				m_ObjectPool[m_IndexStack[nStackIndex]].Init(this);
				m_ObjectPool[m_IndexStack[nStackIndex]].m_Transform.parent = m_ParentTransform;
				m_ObjectPool[m_IndexStack[nStackIndex]].m_This.SetActive(false);
				m_ObjectPool[m_IndexStack[nStackIndex]].m_nID = m_IndexStack[nStackIndex];
			}
            return m_ObjectPool[m_IndexStack[nStackIndex]];
        }
        return null;
	}
	
	/// <summary>
	/// 오브젝트 스택을 초기화한다.
	/// </summary>
	public void Reset()
	{
		for (ushort i = 0; i < m_IndexStack.Length; i++) 
        {
			m_IndexStack[i] = i;
			if (m_ObjectPool[i] != null)
			{
				m_ObjectPool[i].m_This.SetActive(false);
			}
		}
		
		m_nStackIndex = 0;
	}
	
	public void Release()
	{
		// Once this is set, Push does nothing, so objects returning during the teardown are
		// ignored.
		m_bDestroy = true;
		CGameSystem.Instance.StartCoroutine(ReleaseObject());
	}

    private IEnumerator ReleaseObject()
    {
		for (ushort i = 0; i < m_IndexStack.Length; i++) 
        {
			m_IndexStack[i] = i;
			if (m_ObjectPool[i] != null && m_ObjectPool[i].m_This != null)
			{
            	GameObject.Destroy(m_ObjectPool[i].m_This);
			}
			m_ObjectPool[i] = null;
            // One instance is destroyed per frame to spread the cost. The parent object goes last.
            yield return null;
        }
		m_IndexStack = null;
		m_ObjectPool = null;
		if (m_ParentTransform != null)
		{
			GameObject.Destroy(m_ParentTransform.gameObject);
		}
	}
}
