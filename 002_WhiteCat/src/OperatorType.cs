/*
 * The operator the pay SDK runs for (JavaCommunication.OperatorId).
 */
public enum OperatorType
{
    None = 0,
    PCMP = 1
}
