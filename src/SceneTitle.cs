/*
 * On start, shows the active scene's name, prefixed with "Scene:", in the assigned label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTitle : MonoBehaviour
{
    public UILabel _labelText;

    void Start()
    {
        _labelText.text = "Scene:" + SceneManager.GetActiveScene().name;
    }
}
