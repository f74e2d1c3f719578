/*
 * Lays out the skills grid: one pooled SkillBlock for each pair of priority and target, created in
 * Init and placed on every WakeUp. Blocks are stored row by row, so an index is the priority times
 * the number of targets, plus the target. WakeUp gives each block its index and the shared list,
 * and it needs Init to have run, since it reads the first block's background size.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SkillsBlock: ContainerComponent
{
    public GameObject SkillBlockObject;
    [SerializeField]
    Vector3 _skillBlockSpacing = new Vector2(5,5);
    List<Container> _skillBlockList;
    
    [SerializeField]
    float _initialXoffset;
    [SerializeField]
     float _initialYoffset;
    
    
    public override void Init_DontCallMeManually ()
    {
        if(SkillBlockObject==null)
            return;
        int id = 0;
        _skillBlockList = new List<Container>();
        // Row j is a priority and column m a target; WakeUp loops in the same order so the ids
        // match.
        for(int j=0;j< Enum.GetValues(typeof(SkillPriority)).Length;j++)
            for(int m=0;m< Enum.GetValues(typeof(SkillTarget)).Length;m++)
            {
                _skillBlockList.Add(ObjectPool.Get(SkillBlockObject));
                _skillBlockList[id].myTransform.GetComponent<SkillBlock>().SkillPriority = (SkillPriority)j;

                _skillBlockList[id].myTransform.GetComponent<SkillBlock>().Spacing = _skillBlockSpacing.x;
                
                // In the Budgeting row, the first three columns all get the combined Kinetic,
                // Explosive and Energy list; every other tile gets the single target of its
                // column.
                if(j==(int)SkillPriority.Budgeting && m<3)
                 _skillBlockList[id].myTransform.GetComponent<SkillBlock>().SkillTargets = new  List<SkillTarget>(){SkillTarget.Kinetic, SkillTarget.Explosive, SkillTarget.Energy};
                else
                 _skillBlockList[id].myTransform.GetComponent<SkillBlock>().SkillTargets = new  List<SkillTarget>(){(SkillTarget)m};
                id++;
            }
    }
    public override void WakeUp_DontCallMeManually ()
    {
        int id = 0;
        
        Vector3 backgroundSize = _skillBlockList[id].myGameObject.GetComponent<SkillBlock>().BackgroundSize;
        
        for(int j=0;j< Enum.GetValues(typeof(SkillPriority)).Length;j++)
            for(int m=0;m< Enum.GetValues(typeof(SkillTarget)).Length;m++)
            {
                _skillBlockList[id].myTransform.GetComponent<SkillBlock>().skillBlockList = _skillBlockList;
                _skillBlockList[id].myTransform.GetComponent<SkillBlock>().indexInSkillBlockList = id;
            // Each column steps right by the tile width plus the spacing and each row steps down
            // by the height plus the spacing, both shifted by one spacing: with 181-pixel tiles
            // and spacing 5, column 2 sits at offset + 2*186 + 5 = offset + 377.
            _skillBlockList[id].WakeUp(transform, 
                                       new Vector2(_initialXoffset+m*(backgroundSize.x+_skillBlockSpacing.x)+_skillBlockSpacing.x,
                                                                _initialYoffset-j*(backgroundSize.y+_skillBlockSpacing.y)-_skillBlockSpacing.y));
                id++;
            }
    }
	
    /// <summary>
    /// Blocks are only disabled; they stay in the list for the next WakeUp.
    /// </summary>
    public override void Hibernate_DontCallMeManually ()
    {
        if(_skillBlockList!=null)
            _skillBlockList.ForEach(x=>x.Disable());
    }
}
