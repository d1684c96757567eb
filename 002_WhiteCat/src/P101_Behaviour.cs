/*
 * Role 101, the combined robot, added to the player by name "P101_Behaviour".
 */
public class P101_Behaviour : PlayerBehaviour
{
}
