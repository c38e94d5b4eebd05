/*
 * Re-dresses one or more existing character roots with the sync's elements and does not use the
 * loaded character argument. strCategory sets the scope. Unless it names a non-skin element, skin
 * elements are regenerated on every root. "all" also builds each non-skin element, while a
 * non-skin category builds only that element.
 */
using UnityEngine;

public class ModifyElementsSync : BornSync
{
    public GameObject[] roots;
    
    /// <summary>
    /// strCategory='all' 可全部换衣
    /// strCategory为index 则以index为皮肤 可用于模拟录面板
    /// </summary>
    public string strCategory = "all";

    /// <summary>
    /// Parallel to roots: Role[i] is passed with roots[i], so it needs at least as many entries as
    /// roots.
    /// </summary>
    public int[] Role;

    public override void OnCharacterLoad(GameObject character)
    {
        if (roots != null)
        {
            if (!CharacterElement.notSkinElement.Contains(strCategory))
            {
                foreach (GameObject root in roots)
                {
                    CharacterDownloader.Generate(root, elements);
                }
            }
            if (strCategory == "all")
            {
                foreach (CharacterElement ce in elements.Values)
                {
                    if (!ce.isSkinElement)
                    {
                        for (int i = 0; i < roots.Length; i++)
                        {
                            CharacterDownloader.GenerateModel(Role[i], roots[i], ce);
                        }
                    }
                }
            }
            else if (CharacterElement.notSkinElement.Contains(strCategory))
            {
                for (int i = 0; i < roots.Length; i++)
                {
                    // Looks strCategory up directly in elements, so an entry for that category
                    // must exist.
                    CharacterDownloader.GenerateModel(Role[i], roots[i], elements[strCategory]);
                }
            }
        }
    }
}
