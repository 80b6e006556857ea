# Environment info of the Exchange organization: its servers and its transport agents.
Get-ExchangeServer
Get-TransportAgent
