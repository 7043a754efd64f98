/*
 * Internal parser grammar symbols numbered from Char.MaxValue + 1 (65536), so none of them equals
 * a char code.
 */
using System;


namespace LitJson {
	internal enum ParserToken {
		None          = System.Char.MaxValue + 1,
		Number,
		True,
		False,
		Null,
		CharSeq,
		Char,
		Text,
		Object,
		ObjectPrime,
		Pair,
		PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,
		End,
		Epsilon
	}
}
