/*
 * Role 1 (the cat), added to the player by name "P1_Behaviour".
 */
public class P1_Behaviour : PlayerBehaviour
{
}
