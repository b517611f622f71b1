using System.Collections;

namespace JalbeTix.Gadjets.FP33
{
    /// <summary>
    /// Абстрактный класс дерева проекта
    /// </summary>
    public abstract class aNode : ArrayList
    {
        /// <summary>
        /// Ссылка на дочерний узел
        /// </summary>
        public aNode ChildNodes = null;
        /// <summary>
        /// Ссылка на родительский узел
        /// </summary>
        public aNode ParentNodes = null;
        /// <summary>
        /// Every node starts with the name Node until a caller sets another.
        /// </summary>
        public string Name = "Node";

    }
}
