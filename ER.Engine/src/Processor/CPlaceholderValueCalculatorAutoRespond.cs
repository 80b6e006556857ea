/*
 * Resolves the auto-respond message placeholder. The constructor registers Proceed for
 * PlaceholderAutorespondMessage. Proceed yields the stored text as an Html-format value.
 */
using ER.Engine.MessageModel;
using ER.Shared.RulesProcessor.Parser;
using C2Common.Multimethods;
using ER.Shared.Placeholders;
using Common;
using ER.Shared.RulesProcessor;
using ER.Shared.Html;

namespace ER.Engine.Processor
{
	public class CPlaceholderValueCalculatorAutoRespond : CPlaceholderValueCalculator
	{
		private string m_strAutoRespondMessage;

		public CPlaceholderValueCalculatorAutoRespond( CParserContext sParams, string strAutoRespondMessage ) : base( sParams )
		{
			m_strAutoRespondMessage = strAutoRespondMessage;

			m_multimethods.Add( new CMethodPtr<PlaceholderAutorespondMessage, IPlaceholderDesc>( Proceed ) );
		}

		private void Proceed( PlaceholderAutorespondMessage placeholder )
		{
			// For HighlyFormatted messages only the HTML body is kept. The field itself is
			// overwritten, so a second resolution extracts from already-extracted text.
			if( m_sParams.Message.Body.Format == EnumMailFormat.HighlyFormatted )
			{
				m_strAutoRespondMessage = CHtmlHelpers.ExtractHtmlBody( m_strAutoRespondMessage );
			}

			m_result = new CPlaceholderValueString( m_strAutoRespondMessage, EnumPlaceholderValueFormat.Html );
		}
	}
}
