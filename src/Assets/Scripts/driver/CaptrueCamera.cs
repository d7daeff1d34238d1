using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 屏幕截图
/// </summary>
public class CaptrueCamera : GlobalMonoSingleton<CaptrueCamera>
{
    /// <summary>
    /// 截图文件的中心点
    /// </summary>
    private Vector2 m_center;
    /// <summary>
    /// 截图文件的块头
    /// </summary>
    private Vector2 m_size;
    /// <summary>
    /// 截图的保存路径
    /// </summary>
    private string m_path;

    /// <summary>
    /// center and size are in design units and are scaled to pixels here. path is set at once, but
    /// the file exists only after the returned coroutine finishes.
    /// </summary>
    public Coroutine Snapshot(string name, Vector2 center, Vector2 size, ref string path)
    {
        m_center = center * AppSetting.Instance.NGUI2ScreenRatio;

        m_size = size * AppSetting.Instance.NGUI2ScreenRatio;

		path = m_path = Application.persistentDataPath + "/" + name + ".png";

        return StartCoroutine(CaptureToPNG());
    }

    private IEnumerator CaptureToPNG()
    {
        // ReadPixels needs the frame fully rendered, so it waits for the end of the frame.
        yield return new WaitForEndOfFrame();

        // create a rect using the desired offset (normalized 0-1.0f)
        Rect rect = new Rect(m_center.x - m_size.x / 2, m_center.y - m_size.y / 2, m_size.x, m_size.y);

        // The casts truncate fractional pixel sizes.
        int width = (int)rect.width;
        int height = (int)rect.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Read pixels
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();

        // Encode texture into PNG
        byte[] bytes = tex.EncodeToPNG();
        // Only the encoded bytes are needed, so the texture is destroyed straight away.
        GameObject.Destroy(tex);

        // save our test image
        System.IO.File.WriteAllBytes(m_path, bytes);
    }
}
