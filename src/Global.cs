/*
 * Holds static game state: a pause flag, an area index, monster counters and the nine area
 * positions of a 3 by 3 grid, listed row by row from the top left.
 */
using UnityEngine;

public static class Global
{
    /// <summary>
    /// 是否暂停
    /// </summary>
    public static bool m_pause = false;//记录游戏是否处于暂停状态。
    //记录当前的游戏物体列表索引
    public static int m_current_areaindex = 0;
    public static int KillNum;//已杀怪物
    public static int BirthNum;//已产出怪物
    public static int AllNum;//怪物数量

    public static int CanEatNum;//可杀数量
    public static int CanNotEatNum;//不可杀数量
    public static void initRecord()
    {
        KillNum = 0;
        BirthNum = 0;
        AllNum = 0;
        CanEatNum = 0;
        CanNotEatNum = 0;
    }

    /// <summary>
    /// A kill raises KillNum and lowers CanEatNum by one. CanNotEatNum and AllNum are left as they
    /// are.
    /// </summary>
    public static void eatMonster()
    {
        KillNum++;
        CanEatNum--;
    }
    public static void produceMonster()
    {
        BirthNum++;
    }
    /// <summary>
    /// 可杀怪物数量加1
    /// </summary>
    public static void addCanEatNum()
    {
        CanEatNum++;
    }
    /// <summary>
    /// 不可杀怪物数量加1
    /// </summary>
    public static void addCanNotEatNum()
    {
        CanNotEatNum++;
    }

    /// <summary>
    /// AllNum is refreshed only here and in gridChangeNum, so it lags behind addCanEatNum,
    /// addCanNotEatNum and eatMonster until one of these is called.
    /// </summary>
    public static void setAllNum()
    {
        AllNum = CanEatNum + CanNotEatNum;
    }

    //转移网格
    public static void gridChangeNum(int n1,int n2){
        // Subtracts the moved counts from both pools. Example: 5 and 3 minus 2 and 1 leaves 3 and
        // 2, with AllNum 5.
        CanEatNum -= n1;
        CanNotEatNum -= n2;
        AllNum=CanEatNum + CanNotEatNum;
    }

    //游戏关卡的位置信息
    public static Vector3[] GridLocations = new[] {
		new Vector3(-50, 60, 0),
		new Vector3(0, 60, 0),
		new Vector3(50, 60, 0),
		new Vector3(-50, 0, 0),
		new Vector3(0, 0, 0) ,
		new Vector3(50, 0, 0),
		new Vector3(-50, -60, 0),
		new Vector3(0, -60, 0),
		new Vector3(50, -60, 0)
	};
}
