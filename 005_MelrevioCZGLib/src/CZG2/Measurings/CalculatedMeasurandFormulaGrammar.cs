using Melrevio.CZGLib.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Irony;
    using Irony.Parsing;
    using Irony.Interpreter;
    using Irony.Interpreter.Ast;
    using System.Collections.Generic;

    /// <summary>
    /// Grammar for calculated-measurand formulas: built-in functions, user functions added through
    /// AddFunc, and an optional vector-number range check in IsFormulaGood.
    /// </summary>
    public class CalculatedMeasurandFormulaGrammar : Grammar, IDisposable
    {
        /// <summary>
        /// Must list the same prefixes as the vector alternatives of the identifier regex, or
        /// IsFormulaGood will not reduce such identifiers to their V part. "n1" comes before "n" so
        /// that "n1V2" loses "n1" and becomes "V2"; in the other order it would become "1V2" and
        /// never be treated as a vector.
        /// </summary>
        private const string vectorPrefixes = "si|so|sm|sx|kp|n1|n|kt";
        /// <summary>
        /// Call this after every AddFunc call. The parser is built from the grammar as it stands
        /// then, so functions added later are not recognised. IsFormulaGood locks on the parser, so
        /// it throws until this has been called.
        /// </summary>
        public void InitParser()
        {
            parser = new Parser(this);
        }

        private Parser parser;
        /// <summary>
        /// Private, so instances come only from GetNewInstance.
        /// </summary>
        private CalculatedMeasurandFormulaGrammar()
        {
            //этот код нужен, потому что Func_     нужны
            InitFuncs();
            parexpr.Rule = "(" + expression + ")";
            binexpr.Rule = expression + binop + expression;
            binop.Rule = ToTerm("+") | "-" | "/" | "*";
            // The sign applies only to one operand, not to a whole binary expression, so "-a*b"
            // parses as (-a)*b.
            unExpr.Rule = unop + expFuncParam;
            unop.Rule = ToTerm("+") | "-";
            functionCall.Rule = Func_sqrt | Func_sin | Func_cos | Func_tan | Func_atan | Func_atan2 | Func_fabs | Func_exp
                | Func_sqr | Func_pow | Func_minC | Func_minG | Func_getCn | Func_getCkp | Func_getCsi | Func_getCso
                | Func_getCsm | Func_getCsx | Func_F2 | Func_F4 | Func_F5 | Func_F7 | Func_F8 | Func_F9 | Func_F10 | Func_getGn
                | Func_getGkp | Func_getGsi | Func_getGso | Func_getGsm | Func_getGsx | Func_NormAngle | Func_ReadFP1 | Func_ReadIMOS
                | Func_getMmsServerVar | Func_getExtTermVal | Func_getSwResMeas | Func_min3 | Func_max3 | Func_min | Func_max
                | Func_Less | Func_LessEqual | Func_Equal | Func_Great | Func_GreatEqual
                | Func_OutRange | Func_fixPrevVal | Func_getCvSetting | Func_getIec103Var | Func_getMmsClientVar
                | Func_getCh | Func_getChr | Func_di8toN | Func_readMOut | Func_readMOff | Func_getGooseIn | Func_trunc | Func_ln | Func_UserFuncParam
                | Func_BoardTemp | Func_NumSw | Func_ValSw | Func_getIsoMeterVar | FuncKprDt | FuncGetBit | FuncCPOS | Func_ReadIec104
                | FuncGetIec104 | FuncReadSettingType;
            // Nothing marks the end of the input, so the root is one expression. Functions with a
            // fixed number of arguments reject too few or too many at parse time.
            expression.Rule = unExpr | expFuncParam | binexpr;
            expFuncParam.Rule = parexpr | number | functionCall | funcParam | identifier;

            // Brackets and commas are dropped from the parse tree, so a call node keeps only its
            // keyword and its arguments.
            MarkPunctuation("(", ")", ",");
            // Higher precedence binds tighter, so "1+2*3" groups as 1+(2*3) = 7. Operators at the
            // same level group from the left.
            RegisterOperators(10, "+", "-");
            RegisterOperators(20, "*", "/");

            // These wrapper nodes are removed from the tree and their single child takes their
            // place, so consumers never see expression or parexpr nodes.
            MarkTransient(expFuncParam, expression, binop, unop, parexpr, functionCall);
            this.Root = expression;
        }

        /// <summary>
        /// Each rule is the keyword, then "(", then a fixed list of arguments, then ")". The
        /// argument count is part of the syntax.
        /// </summary>
        private void InitFuncs()
        {
            Func_Less.Rule = ToTerm("Less") + "(" + expression + "," + expression + ")"; ;
            Func_LessEqual.Rule = ToTerm("LessEqual") + "(" + expression + "," + expression + ")";
            Func_Equal.Rule = ToTerm("Equal") + "(" + expression + "," + expression + ")";
            Func_Great.Rule = ToTerm("Great") + "(" + expression + "," + expression + ")";
            Func_GreatEqual.Rule = ToTerm("GreatEqual") + "(" + expression + "," + expression + ")";
            Func_min3.Rule = ToTerm("min3") + "(" + expression + "," + expression + "," + expression + ")";
            Func_max3.Rule = ToTerm("max3") + "(" + expression + "," + expression + "," + expression + ")";
            Func_min.Rule = ToTerm("min") + "(" + expression + "," + expression + ")";
            Func_max.Rule = ToTerm("max") + "(" + expression + "," + expression + ")";
            Func_tan.Rule = ToTerm("tan") + "(" + expression + ")";
            Func_sqrt.Rule = ToTerm("sqrt") + "(" + expression + ")";
            Func_sqr.Rule = ToTerm("sqr") + "(" + expression + ")";
            Func_sin.Rule = ToTerm("sin") + "(" + expression + ")";
            // ReadIMOS takes raw text without brackets instead of an expression. Its argument is
            // read by the name terminal, not evaluated.
            Func_ReadIMOS.Rule = ToTerm("ReadIMOS") + "(" + name + ")";
            Func_ReadFP1.Rule = ToTerm("ReadFP1") + "(" + expression + ")";
            Func_pow.Rule = ToTerm("pow") + "(" + expression + "," + expression + ")";
            Func_NormAngle.Rule = ToTerm("NormAngle") + "(" + expression + ")";
            Func_minC.Rule = ToTerm("minC") + "(" + expression + "," + expression + "," + expression + ")";
            Func_minG.Rule = ToTerm("minG") + "(" + expression + "," + expression + "," + expression + ")";
            Func_getGsx.Rule = ToTerm("getGsx") + "(" + expression + ")";
            Func_getGso.Rule = ToTerm("getGso") + "(" + expression + ")";
            Func_getGsm.Rule = ToTerm("getGsm") + "(" + expression + ")";
            Func_getGsi.Rule = ToTerm("getGsi") + "(" + expression + ")";
            Func_getGn.Rule = ToTerm("getGn") + "(" + expression + ")";
            Func_getGkp.Rule = ToTerm("getGkp") + "(" + expression + ")";
            Func_getCsx.Rule = ToTerm("getCsx") + "(" + expression + ")";
            Func_getCso.Rule = ToTerm("getCso") + "(" + expression + ")";
            Func_getCsm.Rule = ToTerm("getCsm") + "(" + expression + ")";
            Func_getCsi.Rule = ToTerm("getCsi") + "(" + expression + ")";
            Func_getCn.Rule = ToTerm("getCn") + "(" + expression + ")";
            Func_getCh.Rule = ToTerm("getCh") + "(" + expression + ")";
            Func_getChr.Rule = ToTerm("getChr") + "(" + expression + ")";
            Func_getCkp.Rule = ToTerm("getCkp") + "(" + expression + ")";
            Func_fabs.Rule = ToTerm("fabs") + "(" + expression + ")";
            Func_F9.Rule = ToTerm("F9") + "(" + expression + "," + expression + ")";
            Func_F8.Rule = ToTerm("F8") + "(" + expression + ")";
            Func_F7.Rule = ToTerm("F7") + "(" + expression + ")";
            Func_F5.Rule = ToTerm("F5") + "(" + expression + ")";
            Func_F4.Rule = ToTerm("F4") + "(" + expression + ")";
            Func_getCvSetting.Rule = ToTerm("getCvSetting") + "(" + expression + ")";
            Func_F2.Rule = ToTerm("F2") + "(" + expression + ")";
            Func_F10.Rule = ToTerm("F10") + "(" + expression + "," + expression + ")";
            Func_getMmsClientVar.Rule = ToTerm("getMmsClientVar") + "(" + expression + "," + expression + ")";
            Func_getIec103Var.Rule = ToTerm("getIec103Var") + "(" + expression + "," + expression + "," + expression + ")";
            Func_exp.Rule = ToTerm("exp") + "(" + expression + ")";
            Func_cos.Rule = ToTerm("cos") + "(" + expression + ")";
            Func_atan2.Rule = ToTerm("atan2") + "(" + expression + "," + expression + ")";
            Func_atan.Rule = ToTerm("atan") + "(" + expression + ")";
            Func_getMmsServerVar.Rule = ToTerm("getMmsServerVar") + "(" + expression + "," + expression + "," + expression + ")";
            Func_getExtTermVal.Rule = ToTerm("getExternTermVal") + "(" + expression + "," + expression + ")";
            Func_getSwResMeas.Rule = ToTerm("getSwResMeas") + "(" + expression + "," + expression + "," + expression + "," + expression + ")";
            Func_OutRange.Rule = ToTerm("OutRange") + "(" + expression + "," + expression + "," + expression + ")";
            Func_fixPrevVal.Rule = ToTerm("fixPrevVal") + "(" + expression + "," + expression + "," + expression + ")";
            Func_di8toN.Rule = ToTerm("di8toN") + "(" + expression + "," + expression + "," + expression + "," + expression + "," + expression + "," + expression + "," + expression + "," + expression + "," + expression + ")";
            Func_readMOut.Rule = ToTerm("readMOut") + "(" + expression + "," + expression + ")";
            Func_readMOff.Rule = ToTerm("readMOff") + "(" + expression + "," + expression + ")";
            Func_getGooseIn.Rule = ToTerm("getGooseIn") + "(" + expression + "," + expression + ")";
            Func_trunc.Rule = ToTerm("trunc") + "(" + expression + ")";
            Func_ln.Rule = ToTerm("ln") + "(" + expression + ")";
            Func_UserFuncParam.Rule = ToTerm("userFuncParam") + "(" + expression + ")";
            // Takes no arguments: only "BoardTemp()" is accepted.
            Func_BoardTemp.Rule = ToTerm("BoardTemp") + "(" + ")";
            Func_ValSw.Rule = ToTerm("valSw") + "(" + expression + "," + expression + "," + expression + "," + expression + ")";
            Func_NumSw.Rule = ToTerm("numSw") + "(" + expression + "," + expression + "," + expression + ")";
            Func_getIsoMeterVar.Rule = ToTerm("getIsoMeterVar") + "(" + expression + "," + expression + "," + expression + ")";
            FuncKprDt.Rule = ToTerm("KprDt") + "(" + expression + "," + expression + "," + expression + ")";
            FuncGetBit.Rule = ToTerm("getBit") + "(" + expression + "," + expression + ")";
            FuncCPOS.Rule = ToTerm("CPOS") + "(" + expression + "," + expression + ")";
            Func_ReadIec104.Rule = ToTerm("ReadIec104Client") + "(" + expression + "," + expression + "," + expression + ")";
            FuncGetIec104.Rule = ToTerm("GetIec104Var") + "(" + expression + ")";
            FuncReadSettingType.Rule = ToTerm("GetHFTransceiverParameters") + "(" + expression + ")";
        }

        // identifier of function parameter
        private readonly RegexBasedTerminal funcParam = new RegexBasedTerminal(@"""[~√Δ∆∑a-zA-Zа-яёЁА-Я0-9().<>',-:_\s\+№=%#@\$\^&]*""".Replace(" ", "").Replace("\r\n", ""));

        // расчетные величины P1vI1 или вычисляемые значения P1V1, D1V1, T1V1
        //Номер_присоединения _(t/vm/v)vI_ номер канала тока
        private readonly RegexBasedTerminal identifier = new RegexBasedTerminal(@"
(|si|so|sm|sx|kp|n1|n|kt)V\d+
|vE\d+
|P\dvI\d
|P\d+_(v|va|vn)U\d+
|P\d+_(|si|so|sm|sx|kp|n1|n|kt)(C\d+(_(A|B|C))?|H\d+|G\d+)
|P\d+_vI\d+
|(np|fp|sn|sf|p)R\d+".Replace(" ","").Replace("\r\n",""));

        /// <summary>
        /// Numbers follow C# literal syntax, including suffixes and exponents.
        /// </summary>
        private readonly NumberLiteral number = TerminalFactory.CreateCSharpNumber("number");

        /// <summary>
        /// Matches any run of characters without round brackets, including an empty one. Only
        /// ReadIMOS uses it, so it can take its whole argument as text.
        /// </summary>
        private readonly RegexBasedTerminal name = new RegexBasedTerminal(@"[^()]*");

        #region elements

        /// Атрибут Transient указывает, что данный нетерминал является промежуточным и при выполнении парсинга
        /// выбрасывается, то есть в ParseTree его нет, но он есть на этапе грамматического разбора
        private readonly NonTerminal parexpr = new NonTerminal("parexpr");

        private readonly NonTerminal binexpr = new NonTerminal("binexpr", typeof(BinaryOperationNode));

        private readonly NonTerminal binop = new NonTerminal("binop", "operator");

        private readonly NonTerminal unop = new NonTerminal("unop");

        private readonly NonTerminal expression = new NonTerminal("expression");

        private readonly NonTerminal expFuncParam = new NonTerminal("expFuncParam"); // Parameter of function call

        private readonly NonTerminal functionCall = new NonTerminal("functionCall");

        private readonly NonTerminal unExpr = new NonTerminal("unexpr", typeof(UnaryOperationNode));

        //mmsClientVar=C(Sourse, MmsClientName, MmsVar)
        readonly NonTerminal Func_getMmsClientVar = new NonTerminal("getMmsClientVar");

        //Iec103Var= Arguments: (iec_variable_name, iec_client_name, cycle_period)
        readonly NonTerminal Func_getIec103Var = new NonTerminal("getIec103Var");

        // mmsServerVar(mms_server_name, mms_variable_name, data_type)
        readonly NonTerminal Func_getMmsServerVar = new NonTerminal("getMmsServerVar");

        // Board Temperature
        readonly NonTerminal Func_BoardTemp = new NonTerminal("BoardTemp");

        //Number of switch
        readonly NonTerminal Func_ValSw = new NonTerminal("valSw");
        readonly NonTerminal Func_NumSw = new NonTerminal("numSw");
        readonly NonTerminal Func_getIsoMeterVar = new NonTerminal("getIsoMeterVar");
        readonly NonTerminal FuncKprDt = new NonTerminal("KprDt");
        readonly NonTerminal FuncGetBit = new NonTerminal("getBit");
        readonly NonTerminal FuncCPOS = new NonTerminal("CPOS");
        readonly NonTerminal Func_ReadIec104 = new NonTerminal("ReadIec104ct");
        readonly NonTerminal FuncGetIec104 = new NonTerminal("GetIec104Var");
        readonly NonTerminal FuncReadSettingType = new NonTerminal("ReadHfstParametrs");
        #endregion elements

        #region LogicalFunctions

        readonly NonTerminal Func_Less = new NonTerminal("Less"); //A<B? - левый в правом [ 7771W1, 7771W0 ] UR 
        readonly NonTerminal Func_LessEqual = new NonTerminal("LessEqual"); //A=< B? UR 1W0
        readonly NonTerminal Func_Equal = new NonTerminal("Equal"); //A=B? UR 1W1
        readonly NonTerminal Func_Great = new NonTerminal("Great"); //A>B? UR 
        readonly NonTerminal Func_GreatEqual = new NonTerminal("GreatEqual"); //A>=B? UR 

        readonly NonTerminal Func_min3 = new NonTerminal("min3"); // [ 1W1, 1W0 ] UR
        readonly NonTerminal Func_max3 = new NonTerminal("max3"); // [ 1W1, 1W0 ] UR
        readonly NonTerminal Func_min = new NonTerminal("min"); // [ 1W1, 1W0 ] UR
        readonly NonTerminal Func_max = new NonTerminal("max"); // [ 1W1, 1W0 ] UR

        #endregion

        #region TrigonometricFunctions
        //Геометрические
        readonly NonTerminal Func_tan = new NonTerminal("tan");
        readonly NonTerminal Func_atan = new NonTerminal("atan");
        readonly NonTerminal Func_atan2 = new NonTerminal("atan2");

        readonly NonTerminal Func_sqrt = new NonTerminal("sqrt");

        //Измерительные
        readonly NonTerminal Func_fabs = new NonTerminal("fabs");
        readonly NonTerminal Func_exp = new NonTerminal("exp");
        readonly NonTerminal Func_sin = new NonTerminal("sin");
        readonly NonTerminal Func_cos = new NonTerminal("cos");
        readonly NonTerminal Func_sqr = new NonTerminal("sqr");
        readonly NonTerminal Func_pow = new NonTerminal("pow");
        readonly NonTerminal Func_NormAngle = new NonTerminal("NormAngle");
        #endregion

        #region Расчетные функции
        readonly NonTerminal Func_OutRange = new NonTerminal("OutRange");
        readonly NonTerminal Func_fixPrevVal = new NonTerminal("fixPrevVal");
        readonly NonTerminal Func_minC = new NonTerminal("minC");// (i, j, k) возвращает минимальное из 3-х значений [ 7774W1, 7774W0 ] UR
        readonly NonTerminal Func_minG = new NonTerminal("minG");//(i, j, k) возвращает минимальное из 3-х значений [ 7772W1, 7772W0 ] UR 7772
        readonly NonTerminal Func_getGsx = new NonTerminal("getGsx"); // скользящее среднее vI1 по 2-м выборкам
        readonly NonTerminal Func_getGso = new NonTerminal("getGso"); // скользящее среднее vI2 по 2-м выборкам 
        readonly NonTerminal Func_getGsm = new NonTerminal("getGsm"); // скользящее среднее vI3 по 2-м выборкам
        readonly NonTerminal Func_getGsi = new NonTerminal("getGsi"); // скользящее среднее vI4 по 2-м выборкам
        readonly NonTerminal Func_getCsx = new NonTerminal("getCsx"); // скользящее СКЗ vI1 по 2-м выборкам
        readonly NonTerminal Func_getCso = new NonTerminal("getCso"); // скользящее СКЗ vI2 по 2-м выборкам
        readonly NonTerminal Func_getCsm = new NonTerminal("getCsm"); // скользящее СКЗ vI3 по 2-м выборкам 
        readonly NonTerminal Func_getCsi = new NonTerminal("getCsi"); // скользящее СКЗ vI4 по 2-м выборкам 
        readonly NonTerminal Func_getCn = new NonTerminal("getCn"); // СКЗ 1-ой гармоники или периода заданного функцией
        readonly NonTerminal Func_getGkp = new NonTerminal("getGkp"); // скользящее среднее РМип по 4-м выборкам
        readonly NonTerminal Func_getGn = new NonTerminal("getGn"); // скользящее среднее 1-ой гармоники или периода заданного функцией
        readonly NonTerminal Func_getCh = new NonTerminal("getCh"); // СКЗ n-ой гармоники или периода заданного функцией
        readonly NonTerminal Func_getChr = new NonTerminal("getChr"); // СКЗ n-ой гармоники или периода заданного функцией
        readonly NonTerminal Func_getCkp = new NonTerminal("getCkp"); // скользящее СКЗ РМип по 4-м выборкам
        readonly NonTerminal Func_F2 = new NonTerminal("F2"); // F1-2 для F20 поправка на первичный ток
        readonly NonTerminal Func_F4 = new NonTerminal("F4"); // F1-4 для F20 поправка на фазу первичного тока
        readonly NonTerminal Func_F5 = new NonTerminal("F5"); // F1-5 для F20 угловые компоненты нагрузки линии
        readonly NonTerminal Func_F7 = new NonTerminal("F7"); // F1-7 для F20 проверка критерия On/Off
        readonly NonTerminal Func_F8 = new NonTerminal("F8"); // F1-8 для F20 проверка критерия (kp>   I1<
        readonly NonTerminal Func_F9 = new NonTerminal("F9");  // F1-9 для F20 код ХП области
        readonly NonTerminal Func_F10 = new NonTerminal("F10");// F1-10 для F20 КЗ FPT x
        readonly NonTerminal Func_getCvSetting = new NonTerminal("getCvSetting");
        readonly NonTerminal Func_ReadFP1 = new NonTerminal("ReadFP1");
        readonly NonTerminal Func_ReadIMOS = new NonTerminal("ReadIMOS");
        readonly NonTerminal Func_getGooseIn = new NonTerminal("getGooseIn");
        readonly NonTerminal Func_getExtTermVal = new NonTerminal("getExternTermVal");
        readonly NonTerminal Func_getSwResMeas = new NonTerminal("getSwResMeas");
        readonly NonTerminal Func_di8toN = new NonTerminal("di8toN");
        readonly NonTerminal Func_readMOut = new NonTerminal("readMOut");
        readonly NonTerminal Func_readMOff = new NonTerminal("readMOff");
        readonly NonTerminal Func_trunc = new NonTerminal("trunc");
        readonly NonTerminal Func_ln = new NonTerminal("ln");
        readonly NonTerminal Func_UserFuncParam = new NonTerminal("userFuncParam");
        #endregion

        public static CalculatedMeasurandFormulaGrammar GetNewInstance()
        {
            return new CalculatedMeasurandFormulaGrammar();
        }

        List<string> funcNames = new List<string>();
        /// <summary>
        /// Adds a user function to functionCall. A name already added is ignored, even if the flags
        /// differ. Each flag gives one argument: true allows any expression, false allows only a
        /// single operand (a bracketed expression, number, call, quoted parameter or identifier).
        /// For example, the flags [true, false] for "f" accept "f(a+b, c)" but reject "f(a, b+c)".
        /// An empty list accepts only "f()".
        /// </summary>
        public void AddFunc(string name, List<bool> paramFlags)
        {
            if (funcNames.Contains(name)) return;
            NonTerminal newFunc = new NonTerminal(name);
            // The opening bracket is already part of the rule, so a comma is added only before the
            // second and later arguments.
            newFunc.Rule = ToTerm(name) + "(";
            for (int index = 0; index < paramFlags.Count; index++)
            {
                if (index > 0) newFunc.Rule = newFunc.Rule + ",";
                newFunc.Rule = newFunc.Rule + (paramFlags[index] ? expression : expFuncParam);
            }
            newFunc.Rule = newFunc.Rule + ")";
            // Alters the grammar in place; existing parsers do not see the change until InitParser
            // runs again.
            functionCall.Rule = functionCall.Rule | newFunc;
            funcNames.Add(name);
        }

        /// <summary>
        /// Parses the formula and, when maxVectorNumber is -1 or more, checks that every vector
        /// number is between 1 and maxVectorNumber. Vector failures return at the first bad vector,
        /// with a single Info message. Otherwise the parser's own messages are returned, and the
        /// result is true only when the parse succeeded.
        /// </summary>
        public bool IsFormulaGood(string formula, out LogMessageList errors, out ParseTree parseTree, int maxVectorNumber = -1)
        {
            // The parser instance is shared, so parses are serialised on it.
            lock(parser)
            {
                parseTree = parser.Parse(formula);
            }			
            if (parseTree == null)
            {
                errors = new LogMessageList();
                return false;
            }
            // Collects the text of the tokens that this filter selects by terminal flags and error
            // alias; only these tokens are checked as vectors.
            List<string> identList = parseTree.Tokens.Where(op => op.Terminal.Flags == 0 && op.Terminal.ErrorAlias == "name").
                Select<Token, string>(op => op.Value.ToString()).ToList();

            string[] prefixes = vectorPrefixes.Split('|');
            List<string> vectors = new List<string>();
            // With -1, the default, the vector check is skipped completely.
            if (maxVectorNumber > -1)
            {
                foreach (var item in identList)
                {
                    string curItem = item;
                    // Removes a matching prefix, so "siV3" becomes "V3". Identifiers that do not
                    // start with V after this, such as "P1vI1", are not checked as vectors.
                    foreach (var prefix in prefixes)
                        if (curItem.StartsWith(prefix))
                            curItem = curItem.Replace(prefix, "");
                    curItem = curItem.Trim();
                    // Any() is checked first, so an identifier that is empty after trimming does
                    // not throw on curItem[0].
                    if (curItem.Any() && curItem[0] == 'V')
                        vectors.Add(curItem);
                }

                foreach (var item in vectors)
                {
                    // Removes every "V", so "V12" gives 12. If the remainder is not a whole
                    // number, the vector is reported as invalid.
                    string itemNum = item.Replace("V", "");
                    int vecNum;
                    if (int.TryParse(itemNum, out vecNum) == false)
                    {
                        errors = new LogMessageList()
                        {
                            new LogMessage(ErrorLevel.Info, new SourceLocation(0, 0, formula.IndexOf(item) + 1),
                                        string.Format(Resources.WrongVector, item), null)
                        };
                        return false;
                    }
                    // With a maximum of 4, the numbers 1 to 4 pass and both V0 and V5 fail. A
                    // maximum of 0 rejects every vector.
                    if (vecNum > maxVectorNumber || vecNum < 1)
                    {
                        errors = new LogMessageList()
                        {
                            new LogMessage(ErrorLevel.Info, new SourceLocation(0, 0, formula.IndexOf(item) + 1),
                                        string.Format(Resources.WrongVector, item), null)
                        };
                        return false;
                    }
                }
            }

            // Reached only when every vector passes or the check is skipped. Syntax errors surface
            // here, not in the vector loop.
            errors = parseTree.ParserMessages;
            return parseTree.Status == ParseTreeStatus.Parsed;
        }

        public void Dispose()
        {
            parser = null;
            // Clears Irony's current-grammar setting, so this instance should not be used for
            // parsing after disposal.
            Grammar.ClearCurrentGrammar();
        }
    }
}
