using System;
using UnityEngine;

/// <summary>
/// T must be the deriving class itself, so each subclass gets its own static instance, lock and
/// quit flag.
/// </summary>
public abstract class TsMonoSingleton<T> : MonoBehaviour where T : TsMonoSingleton<T>
{
    protected TsMonoSingleton()
    { }

    public static T Instance
    {
        get
        {
            // 어플리케이션이 종료되면 더 이상 인스턴스가 생성되지 않도록
            if (m_bApplicationQuit == true)
            {
                return null;
            }

            lock (InstanceLocker)
            {
                if (null == m_Instance)
                {
                    // An object already placed in the scene wins over creating one, so a
                    // configured component is reused.
                    T Instance = FindObjectOfType(typeof(T)) as T;

                    if (Instance == null)
                    {
                        Instance = new GameObject(typeof(T).ToString()).AddComponent<T>();

                        if (Instance == null)
                        {
                            Debug.LogError("Problem during the creation of " + typeof(T).ToString());
                        }
                    }

                    // Initialize stores the instance only when none is held, so this returns the
                    // first one registered.
                    if (Instance != null)
                    {
                        Initialize(Instance);
                    }
                }
                return m_Instance;
            }
        }
    }

    // 현재 인스턴스로 생성중인 싱글톤이 있는지의 유무
    public static bool Exists
    {
        get { return (null != m_Instance); }
    }

    internal void Awake()
    {
        // A duplicate added later reaches this with a different live instance and is destroyed,
        // keeping one copy.
        Initialize(this as T);
    }



    // 인스턴스를 초기화
    // 만약 인스턴스가 아직 초기화 되지 않았다면, 초기화 시킨다.
    // 만약 인스턴스가 현재 초기화하려는 절차에 의한 것이 아니라면 삭제한다.
    private static void Initialize(T Instance)
    {
        if (null == m_Instance)
        {
            System.DateTime startTime = System.DateTime.Now;
            m_Instance = Instance;
            m_Instance.OnInitialize();
            System.TimeSpan processTime = System.DateTime.Now - startTime;
            // Only the OnInitialize call is timed; anything over one second logs a warning but
            // still completes.
            if (processTime.TotalSeconds > 1)
            {
                string debugString = m_Instance.ToString();
                Debug.LogWarning("Profile Warnning. SGSingletion {" + debugString +
                    "} too long init time : " + processTime.TotalSeconds.ToString("F") + "Seconds");
            }
        }
        else if (m_Instance != Instance)
        {
            // Destroy waits until the end of the frame and only works in play mode, so edit mode
            // needs the immediate call.
            if (Application.isPlaying)
            {
                Destroy(Instance.gameObject);
            }
            else
            {
                DestroyImmediate(Instance.gameObject);
            }
        }
    }

    private static void Destroyed(T Instance)
    {
        // Only the registered instance clears the slot and gets OnFinalize; destroying a duplicate
        // leaves it alone.
        if (null != m_Instance && m_Instance == Instance)
        {
            m_Instance.OnFinalize();
            m_Instance = null;
        }
    }

    public void CreateSingleton()
    {
    }

    // 인스턴스가 초기화 될 시점에 대한 처리
    public virtual void OnInitialize()
    {
    }

    // 인스턴스가 삭제될 시점의 대한 처리
    public virtual void OnFinalize()
    {
    }

    // 호출하는 시점에 OnDestroy 로 바로 호출합니다
    public virtual void DoDestroy()
    {
        // This only clears the slot and calls OnFinalize; the GameObject itself is not destroyed
        // here.
        OnDestroy();
    }

    private void OnDestroy()
    {
        Destroyed(this as T);
    }

    // 	applicationQuitting 상태를 체크하여, 인스턴스 생성시 null 을 반환
    private void OnApplicationQuit()
    {
        // The flag is set before clearing so no getter call during teardown can create a new
        // object.
        m_bApplicationQuit = true;

        Destroyed(this as T);
    }

    // 지정된 이름의 게임 오브젝트를 찾고, 없을 경우에만 새로 만든다.
    private static GameObject GetParent(string strName)
    {
        GameObject gm = GameObject.Find(strName);

        if (null == gm)
        {
            gm = new GameObject(strName);
        }

        return gm;
    }

    // 최상위 Parent 를 찾아 반환합니다 .
    private static Transform GetParent(Transform _trTarget)
    {
        if (null != _trTarget.parent)
        {
            return GetParent(_trTarget.parent);
        }
        return _trTarget;
    }

    // 호출할 경우, 파괴되지 않도록 설정한다 .
    // ( OnInitialize 이 후 호출되어야 합니다 .)
    public void SetDontDestroy()
    {
        // Before OnInitialize has registered an instance this does nothing.
        if (null == m_Instance)
            return;

        // DontDestroyOnLoad works on root objects, so the topmost parent is kept, together with
        // everything under it.
        Transform parent = GetParent(transform);
        DontDestroyOnLoad(parent);
    }

    // 인스턴스가 종료되었는지를 검사하는 플래그
    private static bool m_bApplicationQuit = false;
    // 인스턴스 접근을 위한 조각 ( 공유 자원의 접근처리 )
    static object InstanceLocker = new object();
    // 인스턴스를 저장하는 공간
    private static T m_Instance = null;
}
