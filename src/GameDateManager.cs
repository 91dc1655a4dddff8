/*
 * Lazily created plain C# singleton that lives outside any scene. Its two flags therefore survive
 * scene loads: one requests an ad on entering a level, the other on returning home.
 */
using UnityEngine;

public class GameDateManager 
{
    private static GameDateManager m_instance;
    public bool isShowHomeAd;
    public bool isShowNextAd;
    private GameDateManager(){}
    public static GameDateManager instance{        
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameDateManager();
            }
            return m_instance; 
        }                  
    }

    
}
