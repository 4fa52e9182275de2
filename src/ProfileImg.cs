/*
 * Shows a profile picture loaded from a URL, or a placeholder object when there is none.
 * SetProfileImage hides both views and restarts the loader. The loader uses a texture cached by
 * URL in ResourceManager, or downloads it with WWW and caches a successful result, and then shows
 * either the texture or the placeholder.
 */
using UnityEngine;

public class ProfileImg : MonoBehaviour
{
    public UITexture _uiTexture = null;

    public GameObject _nullImg = null;

    GameObject _objectTexture = null;

    private void Init()
    {
        if (_objectTexture == null)
        {
            _objectTexture = _uiTexture.gameObject;
        }
    }

    void SetProfileImage(string _url)
    {
        // Must run first, because SetNullImg and EmptyProfile only touch the texture object once
        // it has been cached.
        Init();

        EmptyProfile();

        // Stopping first leaves at most one load running, so an earlier, slower download cannot
        // overwrite this one's result.
        StopCoroutine("SetProfileImgeByPlatformId");
        StartCoroutine("SetProfileImgeByPlatformId", _url);
    }

    System.Collections.IEnumerator SetProfileImgeByPlatformId(string _url)
    {
        // An empty or null URL shows the placeholder straight away, with no download.
        if (string.IsNullOrEmpty(_url))
        {
            SetNullImg();
            yield break;
        }

        Texture _texture = ResourceManager.GetUserProfileTextureByURL(_url);
        if (_texture == null)
        {
            WWW imageRequest = new WWW(_url);
            yield return imageRequest;

            if (imageRequest != null && string.IsNullOrEmpty(imageRequest.error))
            {
                _texture = imageRequest.texture;
                if (_texture != null)
                {
                    ResourceManager.InsertUserProfileTexture(_url, _texture);
                }
            }

            imageRequest.Dispose();
        }

        if (_texture != null)
        {
            SetTexture(_texture);
        }
        else
        {
            SetNullImg();
        }
    }

    void SetTexture(Texture _texture)
    {
        if (_uiTexture == null || _texture == null)
        {
            SetNullImg();

            return;
        }

        _nullImg.SetActive(false);

        if (!_objectTexture.activeSelf)
        {
            _objectTexture.SetActive(true);
        }

        if (_uiTexture.material == null)
        {
            // A texture without a material gets one built from an unlit transparent shader before
            // the texture is assigned.
            _uiTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        }

        _uiTexture.mainTexture = _texture;
    }

    void SetNullImg()
    {
        if (_objectTexture != null)
        {
            _objectTexture.SetActive(false);
        }
        
        _nullImg.SetActive(true);
    }

    /// <summary>
    /// Hides both the picture and the placeholder while a load is pending.
    /// </summary>
    void EmptyProfile()
    {
        if (_objectTexture != null)
        {
            _objectTexture.SetActive(false);
        }
        
        _nullImg.SetActive(false);
    }
}
