using System;

/// <summary>
/// 一关卡对白详情
/// </summary>
[Serializable]
public class StroyDialog
{
    /// <summary>
    /// 设置关卡通关类型才播放
    /// </summary>
    public bool beCheckChapterType;
    /// <summary>
    /// 在哪种通关方式之后播放
    /// </summary>
    public ChapterTargetType chapterType;
    /// <summary>
    /// 对话是在哪一个阶段触发
    /// </summary>
    public DialogPath dialogPath;
    /// <summary>
    /// 对话框显示类型
    /// </summary>
    public DialogShowType dialogShowType;
    /// <summary>
    /// 一对话框播 一句一句话列表
    /// </summary>
    public DialogDetails[] dialogList;
    /// <summary>
    /// Allows this dialog to play again after it has already been shown.
    /// </summary>
    public bool BeShowAgain = false;
    /// <summary>
    /// 是否已经播放过这个对白
    /// </summary>
    [NonSerialized]
    public bool beShow = false;

    /// <summary>
    /// 内部测试修改播放功能
    /// </summary>
    public bool beEditorShowFlag = false;
}
