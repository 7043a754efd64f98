/*
 * Joins path pieces so that one separator sits between each pair, normalising separators for file
 * paths but not for HTTP addresses. It also creates a directory after first creating its missing
 * parents.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class PathTool
{

    /// 合并路径 example:PathTool.Combine("d:/"，"game", "123.txt")
    public static string Combine( params string[] paths )
    {
        if ( paths.Length == 0 )
            throw new ArgumentException( "please input path" );

        StringBuilder result = new StringBuilder();
        String splitchat = "\\";
        // The first piece decides the mode: a first piece starting with "http" in any case,
        // "https" included, uses '/' separators and skips normalisation.
        string sPath = paths[ 0 ];
        String next = paths[ 0 ];
        bool isUrl = false;
        if ( next.StartsWith( "HTTP" , StringComparison.OrdinalIgnoreCase ) )
        {
            isUrl = true;
            splitchat = "/";
        }

        result.Append( next );

        for ( int i = 1 ; i < paths.Length ; ++i )
        {
            next = paths[ i ];
            // Compares against the previous piece as it was appended. Two separators lose one, and
            // none gain splitchat. For ("d:/","game","123.txt"), "game" is appended as is and
            // "123.txt" gets a backslash, giving "d:/game\123.txt" before normalisation.
            bool lastSplit = isSplitEnd( sPath );
            bool nextSplit = isSplitStart( next );
            if ( lastSplit && nextSplit )
            {
                next = next.Substring( 1 );
            }
            else if ( !lastSplit && !nextSplit )
            {
                next = splitchat + next;
            }
            result.Append( next );
            sPath = next;
        }

        if ( !isUrl )
        {
            // Both slash kinds become the platform separator, so the example above ends as
            // "d:/game/123.txt" where that separator is '/'.
            result.Replace( '\\' , Path.DirectorySeparatorChar );
            result.Replace( '/' , Path.DirectorySeparatorChar );
        }
        return result.ToString();
    }

    /// <summary>
    /// 是否以/ 或者\开始
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static bool isSplitStart( string str )
    {
        if ( str.IsNullOrEmpty() )
            return false;
        return str.StartsWith( "/" ) || str.StartsWith( "\\" );
    }

    /// <summary>
    /// 是否以 / 或者\结束
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static bool isSplitEnd( string str )
    {
        if ( str.IsNullOrEmpty() )
            return false;
        return str.EndsWith( "/" ) || str.EndsWith( "\\" );
    }
    /// <summary>
    /// 创建某个路径
    /// </summary>
    /// <param name="path"></param>
    public static void CreateDir( string path )
    {
        if (path.IsNullOrEmpty())
        {
            return;
        }

        if ( Directory.Exists( path ) )
        {
            return;
        }

        // Parents are found by the platform separator only, so a path with none, such as "logs",
        // returns without creating anything.
        int index = path.LastIndexOf( Path.DirectorySeparatorChar );
        if ( index < 0 )
            return;

        string subpath = path.Substring( 0 , index );
        if ( !Directory.Exists( subpath ) )
        {
            // Recurses up to the first existing ancestor, then creates each level on the way back
            // down.
            CreateDir( subpath );
        }

        Debug.Log( "Create Direct:" + path );
        Directory.CreateDirectory( path );
    }
}
