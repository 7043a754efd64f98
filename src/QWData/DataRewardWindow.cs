/*
 * Data module for the reward window with no members of its own.
 */
using System.Runtime.CompilerServices;
using LitJson;
using QWLib;
using UnityEngine;

namespace QWData
{
    public class DataRewardWindow : DataModule<DataRewardWindow>
    {

    }
}
