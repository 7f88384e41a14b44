/*
 * A fixed set of WPF routed commands shared by the whole application. Each one is created once in
 * a static field initializer and exposed through a static property that only this class can
 * reassign, so every binding and handler gets the same object.
 */
using System.Windows.Input;

namespace GameConfig.View
{
    public static class RoutedCommands
    {
        /// <summary>
        /// Keep these as single shared instances. A CommandBinding matches a command by object
        /// identity, so an invoker and its handler only connect when both use this exact instance.
        /// </summary>
        private static RoutedCommand m_runExternalCommand = new RoutedCommand();
        public static RoutedCommand RunExternalCommand
        {
            get => m_runExternalCommand;
            private set => m_runExternalCommand = value;
        }

        private static RoutedCommand m_addCommand = new RoutedCommand();
        public static RoutedCommand AddCommand
        {
            get => m_addCommand;
            private set => m_addCommand = value;
        }

        private static RoutedCommand m_moveUpCommand = new RoutedCommand();
        public static RoutedCommand MoveUpCommand
        {
            get => m_moveUpCommand;
            private set => m_moveUpCommand = value;
        }

        private static RoutedCommand m_moveDownCommand = new RoutedCommand();
        public static RoutedCommand MoveDownCommand
        {
            get => m_moveDownCommand;
            private set => m_moveDownCommand = value;
        }

        private static RoutedCommand m_inlineAddCommand = new RoutedCommand();
        public static RoutedCommand InlineAddCommand
        {
            get => m_inlineAddCommand;
            private set => m_inlineAddCommand = value;
        }

        private static RoutedCommand m_resolveCommand = new RoutedCommand();
        public static RoutedCommand ResolveCommand
        {
            get => m_resolveCommand;
            private set => m_resolveCommand = value;
        }
    }
}
