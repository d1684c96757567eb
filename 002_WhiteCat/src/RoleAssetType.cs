/*
 * The role ids of the two roles the fit robot is made of.
 */
public enum RoleAssetType
{
    BeiBeiTu = 1,
    ZhaZhaGui = 2
}
