using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ETCImage : MonoBehaviour {

    [SerializeField]
    private bool grayScale;
    Image img;

    private void Awake() {
        img = GetComponent<Image>();

        // Fix shared material problem (help to resolve alpha map problem when more than one outlined image is present)
        Material newMat = new Material(img.material.shader);
        newMat.CopyPropertiesFromMaterial(img.material);
        img.material = newMat;
        UpdateAlphaTexture();
        UpdateGrayScale();
    }
    
    public void UpdateAlphaTexture() {
        // Only warns; the SetTexture calls below still run.
        if (img.material.HasProperty("_AlphaTex") == false) {
            Debug.LogWarning("Image material doesn't support an alpha texture");
        }
        // if any overriden set properties
        if (img.overrideSprite != null) {
            // An override sprite without a split alpha leaves the previous _AlphaTex in place.
            if (img.overrideSprite.associatedAlphaSplitTexture != null) {
                img.material.SetTexture("_AlphaTex", img.overrideSprite.associatedAlphaSplitTexture);
            }
        } else {
            if (img.sprite != null && img.sprite.associatedAlphaSplitTexture != null)
            {
                img.material.SetTexture("_AlphaTex", img.sprite.associatedAlphaSplitTexture);
            }
        }

    }
    public void UpdateGrayScale()
    {
        if (img.material.HasProperty("_GrayScale") == false)
        {
            Debug.LogWarning("Image material doesn't support a grayscale mode");
        }
        // For lisibility boolean value is mapped with the corresponding value by the shader _GrayScale
        img.material.SetFloat("_GrayScale", grayScale ? 1 : 0);
    }
}
