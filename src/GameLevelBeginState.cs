/*
 * Prepares the next level block. Enter decides whether to reuse the active block or select a new
 * one, from MASTERMODE, a pending purchased continue, debug mode and a debug level override.
 * Update waits for the old block or the home screen to finish transitioning, installs the new
 * block and calls BlocksCreator.Create once. Transition enters GamePlayState after
 * isCreatedAllCompleted is set from outside and the block has finished its in transition.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GameLevelBeginState : GameBaseState {
    private bool isCreatedStartCompleted;
    private bool isCreatedFinishCompleted;
    /// <summary>
    /// Nothing in this class sets this to true, so Transition depends on another object setting it
    /// after the blocks are created.
    /// </summary>
    public bool isCreatedAllCompleted = false;

	private bool reuseBlock = false;
    private LevelBlock newBlock;

	public GameLevelBeginState(GameLogic pLogic) 
		: base(pLogic) 
	{
    }

    public override void Enter() 
	{
        base.Enter();

        GameSettings.Instance.GameReplay = false;
        HelperUtil.UpdateAdIndex();
        

        // In master mode the master index is taken from rocketHits before the branches below may
        // reset or overwrite it.
        if (PlayerPrefs.GetInt("MASTERMODE", 0) != 0)
        {
            MasterIndexUtil.SetIndex(logic.rocketHits);
        }
        logic.BGManager.setBGColor();


        // Branch order matters. A debug level jump in master mode wins over a continue, and in
        // master mode a continue resets rocketHits to zero and selects a new block instead of
        // reusing the old one.
        if (PlayerPrefs.GetInt("MASTERMODE", 0) == 1 && logic.rocketDebugLevel > 0)
        {
            logic.rocketHits = logic.rocketDebugLevel;
            logic.purchaseContinueGame = false;
            newBlock = SelectLevelBlock();
            logic.rocketDebugLevel = 0;
        //Master mode, but next is RESTART
        } else if (PlayerPrefs.GetInt("MASTERMODE", 0) == 1 && logic.purchaseContinueGame) {
            Debug.Log("mastermode, restart");
            logic.rocketHits = 0;
            logic.purchaseContinueGame = false;
            newBlock = SelectLevelBlock();
		//Bought Continue
		} else if ( logic.purchaseContinueGame ) {
		    Debug.Log ("reuse game block #1");
		    logic.purchaseContinueGame = false;
		    reuseBlock = true;
		//Hack for Continue in next level
        } else if (GameSettings.Instance.IsDebugMode && logic.blockActive != null) {
            Debug.Log("reuse game block #2");
			reuseBlock = true;
		//Default, use new Block
		} else {
			newBlock = SelectLevelBlock();
		}

    }

    public override void Update() 
	{
        base.Update();

        if (!isCreatedStartCompleted) 
		{
		    // The reuse path waits for the active block's out transition to end. The other path
		    // waits for the home screen to leave, then makes newBlock active.
		    if ( reuseBlock ) 
			{
				if ( !logic.blockActive.outTransition ) 
				{
					isCreatedStartCompleted = true;
					isCreatedFinishCompleted = true;
				}
			}
			else if (!logic.screenHome.OutTransition()) 
			{
			    isCreatedStartCompleted = true;
			    isCreatedFinishCompleted = true;
			    logic.blockActive = newBlock;

            }
        }

        if (isCreatedFinishCompleted) 
		{
            // Cleared at once so Create runs only a single time per state.
            isCreatedFinishCompleted = false;
            BlocksCreator blocksCreator = GameObject.FindObjectOfType(typeof(BlocksCreator)) as BlocksCreator;
            blocksCreator.Create();
        }
    }

    public override IState Transition() 
	{
		// Unity's implicit bool conversion on blockActive requires an existing, not destroyed
		// block.
		if (logic.blockActive && !logic.blockActive.inTransition && isCreatedAllCompleted ) {
			logic.AZAnalytics.SendLevelStartEvent();
			return new GamePlayState (logic);
		}

        return base.Transition();
    }

    /// <summary>
    /// Collects candidate blocks and picks one at random, retrying while the pick equals the active
    /// block. In debug mode the candidates are the blocks whose nameNumber matches
    /// rocketDebugLevel; otherwise the only candidate is the block at position currentLevel in
    /// blockList. After three failed picks it falls back to the active block. For example, with
    /// currentLevel 2, if blockList[2] is already active, all three picks fail and the active block
    /// is returned.
    /// </summary>
    public LevelBlock SelectLevelBlock()
    {
        bool run = true;
        int selectionRuns = 0;

        while (run == true)
        {
            List<LevelBlock> validBlocks = new List<LevelBlock>();
            int blockIndex = 0;
            if (GameSettings.Instance.IsDebugMode && logic.rocketDebugLevel > 0)
            {
                foreach (var block in logic.blockList)
                {
                    if (block.nameNumber() == logic.rocketDebugLevel)
                    {
                        validBlocks.Add(block);
                    }
                }
            } else
            {
                foreach (var block in logic.blockList) {
                    if (blockIndex == logic.currentLevel)
                    {
                        validBlocks.Add(block);
                    }
                    blockIndex++;
                }
            }
            //Select a block from valids.
            int newIndex = Random.Range(0, validBlocks.Count);

            LevelBlock pickedBlock = validBlocks[newIndex];
            
            //Only break from loop if this Block wasn't the last played block
            if (pickedBlock != logic.blockActive)
            {
                return pickedBlock;
            }
            else
            {
                selectionRuns++;
                if (selectionRuns > 2)
                {
                    Debug.Log("Could not find level:: rocketHits: " + logic.rocketHits + " - valids: " + validBlocks.Count);

                    // Setting reuseBlock sends Update down the reuse path, which waits on the
                    // active block instead of the home screen.
                    reuseBlock = true;
                    return logic.blockActive;
                }
            }
        }

        return null;
    }

}
