internal sealed partial class x
{
    private static partial class jl
    {
        /// <summary>
        /// Void delegate with three contravariant (in) parameters, so an instance built for base
        /// argument types also fits derived argument types.
        /// </summary>
        internal delegate void Action3<in T0, in T1, in T2>(T0 arg0, T1 arg1, T2 arg2);

        /// <summary>
        /// Nine-parameter void form; the digit in each ActionN name is its parameter count.
        /// </summary>
        internal delegate void Action9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8);

        internal delegate void Action4<in T0, in T1, in T2, in T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

        /// <summary>
        /// Takes eight inputs and returns its ninth type parameter, which is covariant (out), so a
        /// delegate returning a derived type converts to one returning a base type.
        /// </summary>
        internal delegate T8 Func8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, out T8>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7);

        internal delegate T5 Func5<in T0, in T1, in T2, in T3, in T4, out T5>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4);

        /// <summary>
        /// In each FuncN form, N is the input count and the last type parameter is the result, so
        /// Func1 maps one T0 to a T1.
        /// </summary>
        internal delegate T1 Func1<in T0, out T1>(T0 arg0);

        internal delegate T4 Func4<in T0, in T1, in T2, in T3, out T4>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

        internal delegate T2 Func2<in T0, in T1, out T2>(T0 arg0, T1 arg1);

        /// <summary>
        /// Takes no arguments and returns nothing, the smallest of the Action forms.
        /// </summary>
        internal delegate void Action0();

        internal delegate void Action2<in T0, in T1>(T0 arg0, T1 arg1);

        internal delegate void Action1<in T0>(T0 arg0);

        internal delegate T3 Func3<in T0, in T1, in T2, out T3>(T0 arg0, T1 arg1, T2 arg2);

        internal delegate T9 Func9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8, out T9>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8);

        internal delegate void Action6<in T0, in T1, in T2, in T3, in T4, in T5>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);

        internal delegate T6 Func6<in T0, in T1, in T2, in T3, in T4, in T5, out T6>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);

        internal delegate T7 Func7<in T0, in T1, in T2, in T3, in T4, in T5, in T6, out T7>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6);

        internal delegate void Action7<in T0, in T1, in T2, in T3, in T4, in T5, in T6>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6);

        internal delegate void Action5<in T0, in T1, in T2, in T3, in T4>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4);

        internal delegate void Action8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7>(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7);

        /// <summary>
        /// Takes no inputs and returns a T0, the smallest of the Func forms.
        /// </summary>
        internal delegate T0 Func0<out T0>();
    }
}
