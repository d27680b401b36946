namespace Calc
{
    ///Types of control values
    public enum ButtonType { Value, Operation, Function, Memory, Constants, Clear, Special, RBut };
    /// <summary>
    /// Value type
    /// </summary>
    public enum Values { _0, _1, _2, _3, _4, _5, _6, _7, _8, _9 };
    /// <summary>
    /// Operation type
    /// </summary>
    public enum Operations { Plus, Minus, Mult, Div };
    /// <summary>
    /// Function type
    /// </summary>
    public enum Functions { Sin, Cos, Tg, Cotg, Ln, Log, Result, FE, OneDivX, Sqrt, Power, NFac, Percent, ABS, ASin, ACos, ATg, ACotg };
    /// <summary>
    /// Memory type
    /// </summary>
    public enum Memory { MP, MM, MR, MC, ANS, MIN };
    /// <summary>
    /// Constant type
    /// </summary>
    public enum Constants { pi, e };
    /// <summary>
    /// Clear type
    /// </summary>
    public enum Clear { Backspace, C, CE };
    /// <summary>
    /// Special type
    /// </summary>
    public enum Special { Point, PlusMinus, Open, Close, Shift, Brackets };
    /// <summary>
    /// Radio buttons type
    /// </summary>
    public enum RBut { Deg, Rad, DegChecked, RadChecked };
    /// <summary>
    /// Fields in constant values file
    /// </summary>
    public enum ConstantFields { Name, Description, Val, Measurement, Selected, ID };
    /// <summary>
    /// Function execution status
    /// </summary>
    public enum FunctionStatus { Success = 1, Failure = 0 };
}
