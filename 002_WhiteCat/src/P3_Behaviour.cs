/*
 * Role 3, added to the player by name "P3_Behaviour".
 */
public class P3_Behaviour : PlayerBehaviour
{
}
