/*
 * Contract for builders that supply the string keys of a prefab dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UCore.DeveloperTools.CustomDictionaries
{
    public interface IPrefabDictionaryBuilder
    {
        IEnumerable<string> getKeys();
    }
}
