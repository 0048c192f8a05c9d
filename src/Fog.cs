using UnityEngine;

/// すべてのピクセルにフォグをかけるサンプル
[ExecuteInEditMode]
public class Fog : MonoBehaviour
{
    public Material material;
      /// <summary>
      /// Only Camera.main gets a depth texture.
      /// </summary>
      void Start()
    {
        // カメラから深度テクスチャへのアクセスを許可する
        Camera.main.depthTextureMode = DepthTextureMode.Depth;
    }

    // 画面表示時、指定したマテリアルを通して描画する
    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        // 指定のマテリアルを通して src を dest に転送する
        // シェーダを通るということ
        Graphics.Blit(src, dest, material);
    }
}
