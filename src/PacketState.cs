//-------------------------------------------------------------------------------------------------
// PacketState => Send 패킷만 체크한다.
//-------------------------------------------------------------------------------------------------
class PacketState
{
	private FSM m_State;

	public PacketState()
	{
		m_State = new FSM();
		Initialize();
	}

	public void Initialize()
	{
		m_State.InitState();
	}

	public void Initialize(int _state)
	{
		m_State.SetState( _state );
	}

	/// <summary>
	/// Returns the state as it was before advancing, so the caller gets the current value and the
	/// next call sees the advanced one.
	/// </summary>
	public int GetSendState()
	{
		int preState = m_State.GetState();
		m_State.UpdateState();	// 패킷은 Client에서 Server로 한번만 보낼수 있다.
		return preState;
	}

	/// <summary>
	/// The first call adopts the given state. Later calls reject any state that differs from the
	/// current one. Every accepted call advances the state.
	/// </summary>
	public bool CheckState( int _state )
	{
		if( m_State.IsFirst() )
		{
			m_State.SetState( _state );
		}
		else if( m_State.GetState() != _state )
		{
			return false;
		}

		m_State.UpdateState();
		return true;
	}
}
