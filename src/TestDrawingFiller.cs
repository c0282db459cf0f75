/*
 * On its first Update, loads the Texture2D assets under m_ContainerPath from Resources when that
 * path is set. It then finds every EnemyController in the scene and hands out the textures in
 * order, skipping the enemy named EnemyToCompare. NewTolerenceValues resets the tolerance values
 * through Game and on each enemy.
 */
using UnityEngine;

public class TestDrawingFiller : MonoBehaviour {
    public UnityEngine.Object[] m_allTextures;
    public EnemyController[] m_allEnemys;
    public string m_ContainerPath = string.Empty;
    bool m_initialized = false;
    // Use this for initialization
	void Start () 
    {
	
	}

    public void NewTolerenceValues()
    {
        foreach (EnemyController enemy in m_allEnemys)
        {
            // Game.SetTolerenceValues runs once for each enemy, not once in total.
            Game.SetTolerenceValues();
            enemy.ResetTolerenceValues();
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!m_initialized)
        {
            m_initialized = true;
            Initialize();
        }
	}

    void Initialize()
    {
        int enemyIndex = 0;
        if(m_ContainerPath != string.Empty)
            m_allTextures = Resources.LoadAll(m_ContainerPath, typeof (Texture2D));
        m_allEnemys = FindObjectsOfType(typeof (EnemyController)) as EnemyController[];
        foreach (EnemyController enemy in m_allEnemys)
        {
            if (enemy.name != "EnemyToCompare")
            {
                // Enemies past the last texture get no custom texture, just like EnemyToCompare.
                // Textures follow whatever order FindObjectsOfType returns.
                if (enemyIndex >= m_allTextures.Length)
                {
                    enemy.customTexture = null;
                    continue;
                }
                enemy.customTexture = (Texture2D)m_allTextures[enemyIndex];
                enemy.ResetCustomTexture();
                enemyIndex++;
            }
            else
            {
                enemy.customTexture = null;
            }
        }
    }
}
