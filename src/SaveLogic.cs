using UnityEngine;


public class SaveLogic : ScriptableObject {

    /// <summary>
    /// Created lazily and not saved as an asset.
    /// </summary>
    private static SaveLogic _instance = default(SaveLogic);

    /// <summary>
    /// Singleton object
    /// </summary>
    public static SaveLogic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = CreateInstance(typeof(SaveLogic)) as SaveLogic;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Called by LoginScreen, when login-sequence is all done. Initialize all variables
    /// That are dependent on downloaded data before they are used
    /// </summary>
    public void Initialize()
    {
		return;

    }
}
