using System;

namespace QWLib
{
    /// <summary>
    /// Display name of an enum member, e.g. [CharactersAttirbute("移动计费")].
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CharactersAttirbute : Attribute
    {
        public string name;

        public CharactersAttirbute(string name)
        {
            this.name = name;
        }
    }
}
