/// <summary>
/// UnsafeFixedStack
/// Create a stack with a fix size for performance
/// </summary>
public class UnsafeFixedStack {
    private int m_Index = 0;
    private int[] m_Stack = null;

    /// <summary>
    /// The size is fixed; pushing beyond it throws IndexOutOfRangeException.
    /// </summary>
    public UnsafeFixedStack( int _size ) {
        m_Stack = new int[_size];
        m_Index = 0;
    }

    // add data
    public void addValue( int _val ) {
        m_Stack[m_Index] = _val;
        m_Index++;
    }
    // get value and update the stack
    // if empty return -1
    public int getValue( ) {
        if ( m_Index > 0 ) {
            m_Index--;
            return m_Stack[m_Index];
        } else {
            m_Index = 0;
            return -1;
        }
    }
}
