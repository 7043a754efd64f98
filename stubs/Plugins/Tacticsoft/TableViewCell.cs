// Stand-in for Tacticsoft's TableViewCell: the base of the cells a TableView shows. Compiled with
// the game's code (Assembly-CSharp) together with TableView.
using UnityEngine;

namespace Tacticsoft
{
    public class TableViewCell : MonoBehaviour
    {
        /// <summary>Cells with the same identifier are interchangeable for reuse.</summary>
        public virtual string reuseIdentifier
        {
            get { return GetType().Name; }
        }
    }
}
