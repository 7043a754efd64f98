using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Vertical colour gradient over a UI graphic's mesh (used on button captions): the top vertices
/// take topColor, the bottom ones bottomColor. Disabling the component shows the plain colour.
/// </summary>
public class Gradient : BaseMeshEffect
{
    public Color topColor = Color.white;
    public Color bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive())
            return;
        if (vh.currentVertCount == 0)
            return;

        List<UIVertex> uiVertexs = new List<UIVertex>();
        vh.GetUIVertexStream(uiVertexs);

        float bottomY = uiVertexs[0].position.y;
        float topY = bottomY;
        for (int i = 1; i < uiVertexs.Count; i++)
        {
            float y = uiVertexs[i].position.y;
            if (y > topY) topY = y;
            else if (y < bottomY) bottomY = y;
        }
        float height = topY - bottomY;

        // Stream order is 0,1,2,2,3,0 per quad; the same mapping as TextSpace writes the quad
        // vertices back.
        for (int i = 0; i < uiVertexs.Count; i++)
        {
            UIVertex uiVertex = uiVertexs[i];
            float t = height > 0 ? (uiVertex.position.y - bottomY) / height : 1f;
            uiVertex.color = Color.Lerp(bottomColor, topColor, t);
            if (i % 6 <= 2)
            {
                vh.SetUIVertex(uiVertex, i / 6 * 4 + i % 6);
            }
            if (i % 6 == 4)
            {
                vh.SetUIVertex(uiVertex, i / 6 * 4 + i % 6 - 1);
            }
        }
    }
}
