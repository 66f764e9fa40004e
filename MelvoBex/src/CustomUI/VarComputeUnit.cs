namespace MelvoBex.CustomUI
{
    /// <summary>
    /// The variable operations the shop maker writes into its events (UIMake_F, through
    /// UIExClass.makeEvent). Each value is the number of parameters its event carries: 等于 sets a
    /// string (2), 绑定 assigns or tests a variable (6), 减 subtracts one variable from another (9).
    /// </summary>
    public class VarComputeUnit
    {
        public enum Computer
        {
            等于 = 2,
            绑定 = 6,
            减 = 9
        }
    }
}
