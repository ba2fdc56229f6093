/// <summary>
/// 游戏模式。顺序不能改: SkyView 的子物体下标、场景预制体 ScenePrefabs/10(1+模式)
/// 和 HomeSceneView 里模式按钮的下标都按这个顺序。
/// </summary>
public enum GameMode
{
    Classical,  //--经典
    Move,       //--移动靶
    Obstacle,   //--障碍
    Escape,     //--逃跑
    Duel,       //--决斗
}
