/*
 * Jump types grouped by number: 0 is unknown, the 100s are external, internal and quick start, and
 * the 200s are function jumps and their window variants. OpenWebView is another name for
 * InternalJump (101). FuncJump takes the content alone or with an explicit type.
 */
using System;

namespace QWLib
{
    public enum FuncJumpType //跳转类型
    {
        Unkown = 0,
        ExternalJump = 100,
        InternalJump = 101,
        OpenWebView = InternalJump, // the in-app web view
        QuickStart = 102,
        FunctionJump = 200,
        FunctionJumpSubWindow = 201,
        FunctionJumpGlobalWindow = 202,
        FunctionJumpSubGlobalWindow = 203
    }

    public interface IFuncJumpManager
    {
        void FuncJump(String content);
        void FuncJump(FuncJumpType type, String content);
    }
}
