/*
 * Role 2, added to the player by name "P2_Behaviour".
 */
public class P2_Behaviour : PlayerBehaviour
{
}
