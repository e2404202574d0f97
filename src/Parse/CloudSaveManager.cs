/*
 * Declares a MonoBehaviour holding a static instance slot and save-related state fields, with no
 * methods.
 */
using UnityEngine;
using Parse;

public class CloudSaveManager : MonoBehaviour {
    static CloudSaveManager _instance = null;
    bool mAuthenticating = false;
    bool mSaving = false;
    System.TimeSpan mPlayingTime;
    System.DateTime mLoadedTime;
    string mAutoSaveName = "autosaved";
}
