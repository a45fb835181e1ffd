/*
 * Exports the image a UITexture shows as a PNG. ExportNow copies the texture into readable memory,
 * crops it to the uvRect, resizes it by nearest-neighbour sampling to ExportWidth×ExportHeight,
 * and writes it under TargetFolder as FilePrefix plus the sanitized FileNameLabel text. Each
 * helper returns a new Texture2D, which ExportNow destroys after writing or when a later step
 * fails.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class NGUITextureAutoExporter : MonoBehaviour
{
    [Header("Źródło")]
    public UITexture SourceTexture;
    public UILabel FileNameLabel;

    [Header("PNG")]
    public int ExportWidth = 150;
    public int ExportHeight = 150;
    public string TargetFolder = "Assets/Textures/Avatars";
    public string FilePrefix = "Avatar";

    [Header("AssetBundle")]
    public string AssetBundleName = "avatar";
    public string AssetBundleVariant = "";

    [Header("Pozostałe")]
    public bool RevealInProjectAfterExport = true;

    /// <summary>
    /// Stops with a logged error at the first missing reference or empty name, before any folder or
    /// file is touched.
    /// </summary>
    public void ExportNow()
    {
        if (SourceTexture == null)
        {
            Debug.LogError("Brak SourceTexture.");
            return;
        }

        if (FileNameLabel == null)
        {
            Debug.LogError("Brak FileNameLabel.");
            return;
        }

        if (SourceTexture.mainTexture == null)
        {
            Debug.LogError("SourceTexture.mainTexture jest null.");
            return;
        }

        string rawName = FileNameLabel.text;
        if (string.IsNullOrEmpty(rawName))
        {
            Debug.LogError("UILabel z nazwą pliku jest pusty.");
            return;
        }

        // A label made only of invalid characters or spaces comes back empty; "//" does on any
        // platform.
        string safeName = SanitizeFileName(rawName);
        if (string.IsNullOrEmpty(safeName))
        {
            Debug.LogError("Po wyczyszczeniu nazwa pliku jest pusta.");
            return;
        }

        // With the defaults and the label text "Hero 1", this gives
        // "Assets/Textures/Avatars/AvatarHero 1.png".
        string finalFileName = FilePrefix + safeName + ".png";
        string outputAssetPath = CombineAssetPath(TargetFolder, finalFileName);

        // The folder is created first because File.WriteAllBytes does not create missing
        // directories.
        EnsureFolderExists(TargetFolder);

        Texture2D sourceTex = GetReadableTexture(SourceTexture.mainTexture);
        if (sourceTex == null)
        {
            Debug.LogError("Nie udało się pobrać tekstury źródłowej.");
            return;
        }

        Texture2D cropped = CropUsingUvRect(sourceTex, SourceTexture);
        if (cropped == null)
        {
            Debug.LogError("Nie udało się wyciąć obszaru z uvRect.");
            DestroyImmediate(sourceTex);
            return;
        }

        // From here on, a failure destroys every texture made in earlier steps before returning.
        Texture2D finalTex = ScaleNearest(cropped, ExportWidth, ExportHeight);
        if (finalTex == null)
        {
            Debug.LogError("Nie udało się przeskalować tekstury.");
            DestroyImmediate(cropped);
            DestroyImmediate(sourceTex);
            return;
        }

        byte[] pngData = finalTex.EncodeToPNG();
        if (pngData == null || pngData.Length == 0)
        {
            Debug.LogError("EncodeToPNG zwrócił pusty wynik.");
            DestroyImmediate(finalTex);
            DestroyImmediate(cropped);
            DestroyImmediate(sourceTex);
            return;
        }

        string systemPath = GetFullSystemPath(outputAssetPath);
        File.WriteAllBytes(systemPath, pngData);

        Debug.Log("Zapisano PNG: " + outputAssetPath);

        DestroyImmediate(finalTex);
        DestroyImmediate(cropped);
        DestroyImmediate(sourceTex);

    }

    /// <summary>
    /// Copies any Texture, even one not marked readable, by blitting it into a temporary render
    /// texture and reading it back into a new RGBA32 Texture2D.
    /// </summary>
    private Texture2D GetReadableTexture(Texture source)
    {
        if (source == null)
            return null;

        int width = source.width;
        int height = source.height;

        RenderTexture rt = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.ARGB32);
        RenderTexture oldRT = RenderTexture.active;

        try
        {
            Graphics.Blit(source, rt);
            // ReadPixels reads from the active render texture, so rt must be made active first.
            RenderTexture.active = rt;

            Texture2D tex = new Texture2D(width, height, TextureFormat.RGBA32, false);
            tex.filterMode = FilterMode.Point;
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
            tex.Apply(false, false);

            return tex;
        }
        finally
        {
            // Runs even if a step throws, so the previous render target is restored and the
            // temporary texture goes back to Unity's pool.
            RenderTexture.active = oldRT;
            RenderTexture.ReleaseTemporary(rt);
        }
    }

    /// <summary>
    /// Turns the normalized uvRect into pixels: on a 512×512 source, uv (0.25, 0.25, 0.5, 0.5)
    /// gives a 256×256 block starting at (128, 128).
    /// </summary>
    private Texture2D CropUsingUvRect(Texture2D source, UITexture uiTexture)
    {
        Rect uv = uiTexture.uvRect;

        int cropX = Mathf.RoundToInt(uv.x * source.width);
        int cropY = Mathf.RoundToInt(uv.y * source.height);
        int cropWidth = Mathf.RoundToInt(uv.width * source.width);
        int cropHeight = Mathf.RoundToInt(uv.height * source.height);

        // Clamping keeps the block inside the source and at least 1×1: on 512 pixels, a uv.x of
        // 1.2 gives cropX 511 and width 1.
        cropX = Mathf.Clamp(cropX, 0, source.width - 1);
        cropY = Mathf.Clamp(cropY, 0, source.height - 1);
        cropWidth = Mathf.Clamp(cropWidth, 1, source.width - cropX);
        cropHeight = Mathf.Clamp(cropHeight, 1, source.height - cropY);

        // RGB24 drops the alpha channel, so the PNG has no transparency.
        Texture2D cropped = new Texture2D(cropWidth, cropHeight, TextureFormat.RGB24, false);
        cropped.filterMode = FilterMode.Point;
        cropped.wrapMode = TextureWrapMode.Clamp;

        Color[] pixels = source.GetPixels(cropX, cropY, cropWidth, cropHeight);
        cropped.SetPixels(pixels);
        cropped.Apply(false, false);

        return cropped;
    }

    private Texture2D ScaleNearest(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D scaled = new Texture2D(targetWidth, targetHeight, TextureFormat.RGB24, false);
        scaled.filterMode = FilterMode.Point;
        scaled.wrapMode = TextureWrapMode.Clamp;

        int sourceWidth = source.width;
        int sourceHeight = source.height;

        for (int y = 0; y < targetHeight; y++)
        {
            for (int x = 0; x < targetWidth; x++)
            {
                // Maps each target pixel back to a source pixel: shrinking 256 to 150 wide, x 149
                // reads column floor(149 / 150 × 256) = 254.
                int sx = Mathf.FloorToInt((float)x / targetWidth * sourceWidth);
                int sy = Mathf.FloorToInt((float)y / targetHeight * sourceHeight);

                sx = Mathf.Clamp(sx, 0, sourceWidth - 1);
                sy = Mathf.Clamp(sy, 0, sourceHeight - 1);

                Color c = source.GetPixel(sx, sy);
                scaled.SetPixel(x, y, c);
            }
        }

        scaled.Apply(false, false);
        return scaled;
    }

    /// <summary>
    /// Removes each character in the platform's invalid file-name set, then trims surrounding
    /// whitespace, so "Hero/1 " becomes "Hero1".
    /// </summary>
    private string SanitizeFileName(string input)
    {
        char[] invalidChars = Path.GetInvalidFileNameChars();
        StringBuilder sb = new StringBuilder(input.Length);

        for (int i = 0; i < input.Length; i++)
        {
            char c = input[i];
            bool isInvalid = false;

            for (int j = 0; j < invalidChars.Length; j++)
            {
                if (c == invalidChars[j])
                {
                    isInvalid = true;
                    break;
                }
            }

            if (!isInvalid)
                sb.Append(c);
        }

        return sb.ToString().Trim();
    }

    /// <summary>
    /// Turns backslashes into slashes and drops trailing slashes, so one slash joins the parts:
    /// "Assets\Tex\" and "a.png" give "Assets/Tex/a.png".
    /// </summary>
    private string CombineAssetPath(string folder, string fileName)
    {
        folder = folder.Replace("\\", "/").TrimEnd('/');
        return folder + "/" + fileName;
    }

    /// <summary>
    /// In the editor Application.dataPath is the Assets folder, so its parent is the project root,
    /// and paths such as "Assets/..." resolve beneath it.
    /// </summary>
    private string GetFullSystemPath(string assetPath)
    {
        string projectRoot = Directory.GetParent(Application.dataPath).FullName.Replace("\\", "/");
        return projectRoot + "/" + assetPath.Replace("\\", "/");
    }

    /// <summary>
    /// Directory.CreateDirectory also creates any missing parent folders.
    /// </summary>
    private void EnsureFolderExists(string assetFolderPath)
    {
        string fullFolderPath = GetFullSystemPath(assetFolderPath);

        if (!Directory.Exists(fullFolderPath))
        {
            Directory.CreateDirectory(fullFolderPath);
        }
    }
}
