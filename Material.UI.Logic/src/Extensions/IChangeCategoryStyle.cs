namespace Material.UI.Logic.Extensions
{
    /// <summary>
    /// 分類標籤需要實現的接口，用於切換分類標籤顯示的商品信息
    /// </summary>
    public interface IChangeCategoryStyle
    { 
        /// <summary>
        /// 设置分類标籤为选中显示
        /// </summary>
        /// <param name="index"></param>
        void SetCategoryLabelShow(int index);

        /// <summary>
        /// 獲取選中標籤的索引
        /// </summary>
        /// <returns></returns>
        int GetSelectCategoryLabelIndex();
    }
}
