// Stand-in for Beebyte Obfuscator's SkipRename attribute: marks names that must not be renamed
// (methods reached by name). It has no effect here.
using System;

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SkipRenameAttribute : Attribute
    {
    }
}
