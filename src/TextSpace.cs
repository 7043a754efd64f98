/*
 * Spreads out the characters of a UI text mesh by shifting each glyph quad right by _textSpacing
 * times its index, leaving the first glyph in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu ("UI/Effects/TextSpace")]
public class TextSpace : BaseMeshEffect
{
	public float _textSpacing;

	public override void ModifyMesh(VertexHelper vh)//修改顶点方法
	{
		List<UIVertex> uiVertexs = new List<UIVertex> ();//1.顶点集合，存放所有顶点的信息

		UIVertex uiVertex;//创建一个顶点信息的对象，用于赋值到修改的顶点里
		int currentVertexsCount;//顶点流中的顶点数量

		if (!this.IsActive ())
			return;
		if (vh.currentVertCount == 0)
			return;
		vh.GetUIVertexStream (uiVertexs);//2.获取顶点信息流，也就是将所有顶点的信息放到uiVertexs这个集合中		

		// Each glyph gives six stream entries, one per index, so the index count is the stream
		// length.
		currentVertexsCount = vh.currentIndexCount;//获取顶点流的数量


		for (int i = 6; i < currentVertexsCount; i++)//3.遍历每一个顶点的信息，第一个字符保持原位
		{
			uiVertex = uiVertexs [i];//获取顶点i的信息

			uiVertex.position = uiVertex.position + new Vector3 (_textSpacing * (i / 6), 0, 0);//按字符序号给顶点的位置加上间距

			uiVertexs [i] = uiVertex;//写回顶点集合

			if (i % 6 <= 2)//每个字符6个流顶点对应4个网格顶点，前3个直接对应
			{
				// Stream entries 0, 1, 2 and 4 of a glyph map to quad vertices 0 to 3; for
				// example, i = 10 writes vertex 1*4+3 = 7.
				vh.SetUIVertex (uiVertex, i / 6 * 4 + i % 6);
			}
			if (i % 6 == 4)//第5个流顶点对应第4个网格顶点
			{
				vh.SetUIVertex (uiVertex, i / 6 * 4 + i % 6 - 1);
			}
		}
	}
}
